/*
 * Runs a vehicle lookup screen with two modes: decoding a VIN, or choosing year, make, model and
 * engine ECM in a cascade. Each remote call shows a task dialog and runs on a thread-pool worker.
 * Its result or error is then sent through RootWorkItem.Invoke, where the view is updated and the
 * dialog hidden. Every cascade step clears the lists below it and loads the next list, which has a
 * placeholder entry with Id 0 at index 0. Both a successful VIN decode and a manual lookup run
 * OnSuccessAction. LookupComplete is raised after every VIN decode outcome and after each manual
 * lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Renrizo.RepairConnect.Sdk.ServiceProxy.Models;
using Dorvodor.Prolink.Infrastructure.Interfaces;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using MtcServiceReference = Renrizo.RepairConnect.Sdk.ServiceProxy.MtcServiceReference;
using Strings = Dorvodor.Prolink.Main.Strings;
using Year = Renrizo.RepairConnect.Sdk.ServiceProxy.Models.Year;

namespace Dorvodor.Prolink.Main.Presenters
{
    public class RepairConnectLookupPresenter
    {
        /// <summary>
        /// Raised after every VIN decode, whether it succeeded, failed or threw, and after a manual
        /// vehicle lookup. Year, make, model and engine loads do not raise it.
        /// </summary>
        public event EventHandler LookupComplete;

        public RepairConnectLookupPresenter(IRepairConnectLookupView view)
        {
            this.IRepairConnectLookupView = view;

            IRepairConnectLookupView.Activated += IRepairConnectLookupView_Activated;
            IRepairConnectLookupView.Disposed += IRepairConnectLookupView_Disposed;
            IRepairConnectLookupView.Lookup += IRepairConnectLookupView_Lookup;
            IRepairConnectLookupView.LookupTypeSelected += IRepairConnectLookupView_LookupTypeSelected;
            IRepairConnectLookupView.MakeSelected += IRepairConnectLookupView_MakeSelected;
            IRepairConnectLookupView.ModelSelected += IRepairConnectLookupView_ModelSelected;
            IRepairConnectLookupView.NavigateBack += IRepairConnectLookupView_NavigateBack;
            IRepairConnectLookupView.YearSelected += IRepairConnectLookupView_YearSelected;
        }

        public IRepairConnectLookupView IRepairConnectLookupView { get; private set; }

        [ServiceDependency]
        private IModuleService ModuleService { get; set; }

        [ServiceDependency]
        private IRepairConnectService RepairConnectService { get; set; }

        [ServiceDependency]
        private ITaskDialogService TaskDialogService { get; set; }

        /// <summary>
        /// Optional callback. It runs on a status-0 VIN decode and on a manual lookup, before
        /// LookupComplete is raised. Null is allowed and is skipped.
        /// </summary>
        public Action OnSuccessAction { get; set; }

        #region Updating Vehicle Properties

        /// <summary>
        /// These four properties do not cache anything; each read returns the view's current
        /// selection.
        /// </summary>
        public Ecm Ecm
        {
            get { return IRepairConnectLookupView.Ecm; }
        }

        public Renrizo.RepairConnect.Sdk.ServiceProxy.Models.Make Make
        {
            get { return IRepairConnectLookupView.Make; }
        }

        public Renrizo.RepairConnect.Sdk.ServiceProxy.Models.Model Model
        {
            get { return IRepairConnectLookupView.Model; }
        }

        public Year Year
        {
            get { return IRepairConnectLookupView.Year; }
        }

        #endregion Updating Vehicle Properties

        /// <summary>
        /// The error text is cleared first so an earlier failure message does not linger during the
        /// new decode. The VIN is passed as the worker's state object.
        /// </summary>
        public void BeginDecodeVin(string vin)
        {
            IRepairConnectLookupView.ErrorMessage = string.Empty;

            TaskDialogService.Show(Strings.RepairConnectVehicleLookup);
            ThreadPool.QueueUserWorkItem(DecodeVinThread, vin);
        }

        /// <summary>
        /// Any exception is caught here instead of escaping the pool thread. The response and the
        /// exception are then both passed to DecodeVinComplete; at most one of them is non-null.
        /// </summary>
        private void DecodeVinThread(object state)
        {
            var vin = (string)state;
            MtcServiceReference.DecodeVinResponse response = null;
            Exception exception = null;

            try
            {
                response = RepairConnectService.DecodeVin(vin);
            }
            catch (Exception ex)
            {
                exception = ex;
            }

            RootWorkItem.Invoke(new Action(() => { DecodeVinComplete(response, exception); }));
        }

        /// <summary>
        /// Maps the decode outcome to the view. On the error paths the task dialog is hidden, but
        /// status 0 leaves it showing and runs OnSuccessAction instead.
        /// </summary>
        private void DecodeVinComplete(MtcServiceReference.DecodeVinResponse response, Exception exception)
        {
            if (exception == null)
            {
                var handled = false;

                if (null != response)
                {
                    // Codes 1000 and 3010 count as handled only when their StatusMessage also
                    // matches, ignoring case. For example, 1000 with "RECORDS.NOTFOUND" gives the
                    // not-found message, but 1000 with any other text falls through to the generic
                    // failure.
                    switch (response.StatusCode)
                    {
                        case 0:
                            handled = true;
                            if (null != OnSuccessAction)
                                OnSuccessAction.Invoke();
                            break;
                        case 1000:
                            if (string.Compare(response.StatusMessage, "records.notfound",
                                StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                handled = true;
                                IRepairConnectLookupView.ErrorMessage = Strings.RepairConnectVinNotFound;
                                TaskDialogService.Hide();
                            }
                            break;
                        case 3010:
                            if (string.Compare(response.StatusMessage, "invalidrequest.vinmustbe17characters",
                                StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                handled = true;
                                IRepairConnectLookupView.ErrorMessage = Strings.RepairConnectVinMustBe17Characters;
                                TaskDialogService.Hide();
                            }
                            break;
                    }
                }

                // Covers a null response, an unknown status code, or a known code whose message
                // did not match.
                if (null == response || !handled)
                {
                    IRepairConnectLookupView.ErrorMessage = Strings.RepairConnectCouldNotDecodeVin;
                    TaskDialogService.Hide();
                }
            }
            else
            {
                // A WebException is shown as a connection failure; any other exception shows its
                // own Message text.
                if (exception is System.Net.WebException)
                    IRepairConnectLookupView.ErrorMessage = Strings.RepairConnectCouldNotConnect;
                else
                    IRepairConnectLookupView.ErrorMessage = exception.Message;
                TaskDialogService.Hide();
            }

            // Raised after every outcome above, including failures.
            if (null != LookupComplete)
                LookupComplete(this, EventArgs.Empty);
        }

        /// <summary>
        /// The model is passed in as the state object, and a service failure is shown on the UI
        /// thread with the task dialog hidden.
        /// </summary>
        private void GetEnginesThread(object state)
        {
            try
            {
                var engines = RepairConnectService.GetEngines((Renrizo.RepairConnect.Sdk.ServiceProxy.Models.Model)state);

                //make a list to show friendly text in the ecms drop down
                var ecms = new List<Ecm>();
                // Placeholder entry with Id 0 at the top of the list, ahead of the real ECMs.
                ecms.Add(new Ecm() {Id = 0, Name = Strings.RepairConnectSelectEngine});
                // Each ECM of each engine becomes its own entry, named as make, model and ECM name
                // joined by spaces. For example, make "A", model "B" and ECM "C" give "A B C".
                foreach (var engine in engines)
                {
                    foreach (var ecm in engine.Ecms.EcmList)
                    {
                        ecms.Add(new Ecm()
                                     {
                                         Id = ecm.Id,
                                         Name = string.Format("{0} {1} {2}", engine.Make.Name, engine.Model.Name, ecm.Name)
                                     });
                    }
                }

                // The list is built on the worker, then displayed and the dialog hidden through
                // RootWorkItem.Invoke.
                RootWorkItem.Invoke(new Action(() =>
                                                   {
                                                       IRepairConnectLookupView.DisplayEcms(ecms);
                                                       TaskDialogService.Hide();
                                                   }));
            }
            catch (Exception ex)
            {
                // Any service or mapping failure is reported through ShowLookupError, which also
                // hides the dialog.
                RootWorkItem.Invoke(new Action(() => ShowLookupError(ex)));
            }
        }

        private void GetMakesThread(object state)
        {
            try
            {
                // The year is passed in as the state object, so it is the selection current when
                // the worker was queued.
                var makes = RepairConnectService.GetMakes((Year)state);
                // The placeholder is inserted into the list the service returned, so that list
                // object itself is changed.
                makes.Insert(0, new Renrizo.RepairConnect.Sdk.ServiceProxy.Models.Make() {Id = 0, Name = Strings.RepairConnectSelectMake});

                RootWorkItem.Invoke(new Action(() =>
                                                   {
                                                       IRepairConnectLookupView.DisplayMakes(makes);
                                                       TaskDialogService.Hide();
                                                   }));
            }
            catch (Exception ex)
            {
                RootWorkItem.Invoke(new Action(() => ShowLookupError(ex)));
            }
        }

        private void GetModelsThread(object state)
        {
            try
            {
                // The state is the two-element array built by MakeSelected, with the year at index
                // 0 and the make at index 1.
                var selection = (object[])state;
                var models = RepairConnectService.GetModels((Year)selection[0],
                    (Renrizo.RepairConnect.Sdk.ServiceProxy.Models.Make)selection[1]);
                models.Insert(0, new Renrizo.RepairConnect.Sdk.ServiceProxy.Models.Model()
                                     {
                                         Id = 0,
                                         Name = Strings.RepairConnectSelectModel
                                     });

                RootWorkItem.Invoke(new Action(() =>
                                                   {
                                                       IRepairConnectLookupView.DisplayModels(models);
                                                       TaskDialogService.Hide();
                                                   }));
            }
            catch (Exception ex)
            {
                RootWorkItem.Invoke(new Action(() => ShowLookupError(ex)));
            }
        }

        private void GetYearsThread(object state)
        {
            try
            {
                // Years need no earlier selection; this is the first step of the cascade.
                var years = RepairConnectService.GetYears();
                years.Insert(0, new Year() {Id = 0, Name = Strings.RepairConnectSelectYear});

                RootWorkItem.Invoke(new Action(() =>
                                                   {
                                                       IRepairConnectLookupView.DisplayYears(years);
                                                       TaskDialogService.Hide();
                                                   }));
            }
            catch (Exception ex)
            {
                RootWorkItem.Invoke(new Action(() => ShowLookupError(ex)));
            }
        }

        /// <summary>
        /// Uses the same error mapping as a failed VIN decode, so lookup failures read the same way
        /// in the view.
        /// </summary>
        private void ShowLookupError(Exception exception)
        {
            if (exception is System.Net.WebException)
                IRepairConnectLookupView.ErrorMessage = Strings.RepairConnectCouldNotConnect;
            else
                IRepairConnectLookupView.ErrorMessage = exception.Message;
            TaskDialogService.Hide();
        }

        private void IRepairConnectLookupView_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            // The first entry is the value that Lookup tests for VIN mode. The second is the value
            // that LookupTypeSelected tests before loading years.
            var lookupTypes = new[]
                                  {
                                      InvariantStrings.Vin,
                                      Strings.VehicleInformation
                                  };

            IRepairConnectLookupView.DisplayLookupTypes(lookupTypes);
            // Prefills the VIN field from the module service each time the view is activated.
            IRepairConnectLookupView.Vin = ModuleService.Vin;
        }

        private void IRepairConnectLookupView_Disposed(object sender, EventArgs e)
        {
            // Drops this presenter from the root work item once its view is disposed.
            RootWorkItem.Items.Remove(this);
        }

        private void IRepairConnectLookupView_Lookup(object sender, EventArgs e)
        {
            // String == compares values in C#, so any selection equal to the VIN text chooses
            // decoding; everything else takes the manual path.
            if (IRepairConnectLookupView.LookupType == InvariantStrings.Vin)
            {
                BeginDecodeVin(IRepairConnectLookupView.Vin);
            }
            else
            {
                // The manual path makes no remote call. It builds the vehicle directly from the
                // current selections, which may still be the Id 0 placeholders.
                var chassis = new Chassis()
                {
                    Make = IRepairConnectLookupView.Make,
                    Model = IRepairConnectLookupView.Model,
                    Year = IRepairConnectLookupView.Year
                };

                // The engine carries only the single selected ECM. The chassis and the engine
                // share the same make, model and year.
                var ecms = new List<Ecm>();
                ecms.Add(IRepairConnectLookupView.Ecm);
                var mtEcms = new MtEcms() {EcmList = ecms};

                var engine = new Engine()
                {
                    Ecms = mtEcms,
                    Make = IRepairConnectLookupView.Make,
                    Model = IRepairConnectLookupView.Model,
                    Year = IRepairConnectLookupView.Year
                };

                var engines = new List<Engine>();
                engines.Add(engine);

                var vehicle = new Vehicle()
                {
                    Chassis = chassis,
                    Engines = engines
                };

                // Assigning the vehicle to the service is the manual path's result, and it happens
                // before the callbacks run.
                RepairConnectService.Vehicle = vehicle;

                // No task dialog is shown on this path. The callbacks and LookupComplete are
                // queued through RootWorkItem.Invoke.
                RootWorkItem.Invoke(new Action(() =>
                {
                    if (null != OnSuccessAction)
                        OnSuccessAction.Invoke();
                    if (null != LookupComplete)
                        LookupComplete(this, EventArgs.Empty);
                }));
            }
        }

        /// <summary>
        /// Every list is cleared on a type change. Only the vehicle-information type restarts the
        /// cascade, so VIN mode leaves all four lists empty.
        /// </summary>
        private void IRepairConnectLookupView_LookupTypeSelected(object sender, EventArgs e)
        {
            IRepairConnectLookupView.DisplayEcms(null);
            IRepairConnectLookupView.DisplayModels(null);
            IRepairConnectLookupView.DisplayMakes(null);
            IRepairConnectLookupView.DisplayYears(null);

            if (IRepairConnectLookupView.LookupType == Strings.VehicleInformation)
            {
                TaskDialogService.Show(Strings.RepairConnectGettingYears);
                ThreadPool.QueueUserWorkItem(GetYearsThread);
            }
        }

        /// <summary>
        /// Only the ECMs are cleared here because the models list is replaced when the load
        /// finishes. Year and make are captured as they are now, so later selection changes do not
        /// affect this request.
        /// </summary>
        private void IRepairConnectLookupView_MakeSelected(object sender, EventArgs e)
        {
            IRepairConnectLookupView.DisplayEcms(null);
            TaskDialogService.Show(Strings.RepairConnectGettingModels);
            ThreadPool.QueueUserWorkItem(GetModelsThread,
                new object[] { IRepairConnectLookupView.Year, IRepairConnectLookupView.Make });
        }

        /// <summary>
        /// The ECM list is not cleared first; it stays as it was until the engines load replaces it
        /// or a failure is reported.
        /// </summary>
        private void IRepairConnectLookupView_ModelSelected(object sender, EventArgs e)
        {
            TaskDialogService.Show(Strings.RepairConnectGettingEngines);
            ThreadPool.QueueUserWorkItem(GetEnginesThread, IRepairConnectLookupView.Model);
        }

        private void IRepairConnectLookupView_NavigateBack(object sender, EventArgs e)
        {
            ApplicationController.NavigateBack();
        }

        /// <summary>
        /// Models and ECMs depend on the year, so they are cleared before the makes for the new
        /// year are fetched.
        /// </summary>
        private void IRepairConnectLookupView_YearSelected(object sender, EventArgs e)
        {
            IRepairConnectLookupView.DisplayModels(null);
            IRepairConnectLookupView.DisplayEcms(null);
            TaskDialogService.Show(Strings.RepairConnectGettingMakes);
            ThreadPool.QueueUserWorkItem(GetMakesThread, IRepairConnectLookupView.Year);
        }
    }
}
