/*
 * Drives a password calibration screen. View events become '§'-delimited commands sent to the
 * module's Test subsystem, and ParseMessage turns incoming commands into view updates. A
 * StartSpecialTest message must come first: it creates the test datapoint, sets testID, shows and
 * subscribes the associated parameters, sets the entry limits, and only then attaches the
 * datapoint-received handler. subscribedDps is shared by the subscribe, unsubscribe and Dispose
 * paths; Dispose detaches the module handler, releases those subscriptions and closes the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Dorvodor.IQ.Xvds;
using Dorvodor.Presenter.Generic.Properties;
using Dorvodor.Presenter.Generic.Views;
using Dorvodor.Presenter.Plugin.Base;
using Dorvodor.Presenter.Plugin.Base.Model;
using Dorvodor.Presenter.Plugin.Base.Views;

using OpenNETCF.IoC;

using TestCommand = Dorvodor.IQ.PluginSupport.TestCommand;

namespace Dorvodor.Presenter.Generic.Presenters
{
    public class GenericPasswordCalibrationPresenter : IGenericPresenter, IDisposable
    {
        #region Members Variables
        private Module module;
        private Datapoint datapoint;
        private IGenericPasswordCalibrationView view;

        private string infoText = string.Empty;
        /// <summary>
        /// Holds the list last returned by the view for subscription; it becomes null after an
        /// unsubscribe and is replaced by the next subscribe.
        /// </summary>
        private IList<Datapoint> subscribedDps = new List<Datapoint>();
        /// <summary>
        /// The parameter list from the constructor; GetAssociatedParameters counts null or empty as
        /// zero parameters.
        /// </summary>
        private IList<Datapoint> associatedDps = new List<Datapoint>();
        /// <summary>
        /// Set from field 4 of StartSpecialTest and passed to the info screen.
        /// </summary>
        public int testID;
        #endregion

        #region Constructor
        public GenericPasswordCalibrationPresenter(Module module, IGenericPasswordCalibrationView view, string infoTextHTML, List<Datapoint> parameters)
        {
            this.module = module;
            this.view = view;
            infoText = infoTextHTML;
            // The info button appears only when there is info HTML to show.
            view.InfoButtonVisible = !string.IsNullOrEmpty(infoText);
            associatedDps = parameters;

            this.view.StartTestButtonClicked += view_StartTestBtnClicked;
            this.view.QuitTestButtonClicked += view_QuitTestButtonClicked;

            this.view.SubscribeAssociatedDataPoints += view_SubscribeAssociatedDataPoints;
            this.view.UnsubscribeAssociatedDatapoints += view_UnsubscribeAssociatedDatapoints;
            this.view.ShowInfoText += view_ShowInfoText;
            this.view.DisablePassword += view_DisablePassword;
            this.view.StartButtonText = Resources.Update;
            this.view.QuitButtonText = Resources.Close;
        }
        #endregion

        private void HandleStartSpecialTestMessage(string[] subString)
        {
            // Field 0 is the command and field 1 is skipped; fields 2 to 4 are datapoint id,
            // category id and test id, so "c§x§1001§5§12§8§1" gives datapoint 1001, category 5 and
            // test 12.
            int index = 2;
            uint dataPointId = UInt32.Parse(subString[index++]);
            datapoint = module.CreateDatapoint(dataPointId);
            datapoint.UpdateDescriptions();
            int categoryId = Int32.Parse(subString[index++]);
            testID = Int32.Parse(subString[index++]);

            // The view is asked which datapoints to subscribe only when at least one associated
            // parameter was found.
            if (GetAssociatedParameters(categoryId) > 0)
                view_SubscribeAssociatedDataPoints(null, null);

            RootWorkItem.Invoke(new Action(() =>
                {
                    this.view.TestName = datapoint.LongDescription;
                    // The invoked action goes on reading from index 5, so field 5 is the character
                    // limit and field 6 the key-press type as an integer.
                    view.SetCharacterLimit = Int32.Parse(subString[index++]);
                    view.SetAllowableKeys((KeyPressType)Int32.Parse(subString[index++]));
                }));

            // The handler is attached only after setup, so datapoint values reach a view that is
            // already filled in.
            module.DatapointReceived += module_DatapointReceived;
        }

        private void view_StartTestBtnClicked(object sender, EventArgs e)
        {
            // Nothing is sent unless the args are MultiTestEventArgs holding at least one item;
            // the first item is taken as the password.
            var passwordentry = e as MultiTestEventArgs;
            if (passwordentry == null || passwordentry.Size == 0) return;
            var password = passwordentry[0] as string;
            // {0:d} writes the command as its number, giving "<command>§<password>§".
            string message = string.Format("{0:d}§{1}§", TestCommand.ExecuteRoutine, password);
            module.SendMessageResponse((short)MultiScanLib.MultiScanIds.VCommSubsystemId.Test, message);
        }

        private void view_QuitTestButtonClicked(object sender, EventArgs e)
        {
            // A cancel holds just the command number and a trailing separator.
            string message = string.Format("{0:d}§", TestCommand.Cancel);
            module.SendMessageResponse((short)MultiScanLib.MultiScanIds.VCommSubsystemId.Test, message);
        }

        private void view_DisablePassword(object sender, EventArgs e)
        {
            RootWorkItem.Invoke(new Action(() => view.ShowMessage("This feature is not implemented yet.")));
        }

        private void module_DatapointReceived(object sender, DatapointReceivedEventArgs e)
        {
            // Current value and units are refreshed before the datapoint is handed to the view.
            e.Datapoint.UpdateAttributes(Dorvodor.IQ.Xvds.DatapointAttributes.Current |
                        Dorvodor.IQ.Xvds.DatapointAttributes.Units);

            RootWorkItem.Invoke(new Action(() => view.UpdateDatapointValue(e.Datapoint)));
        }

        private void view_ShowInfoText(object sender, EventArgs e)
        {
            // The test name stays empty until StartSpecialTest has set datapoint.
            var infoTextModel = new InfoTextModel { Html = infoText, TestId = testID, TestName = datapoint != null ? datapoint.LongDescription : string.Empty };
            ApplicationController.NavigateTo("view:infoscreenview", infoTextModel);
        }

        #region Subscribe/Unsubscribe Associated Datapoints

        private void view_SubscribeAssociatedDataPoints(object sender, EventArgs e)
        {
            view.Invoke(new Action(() => { subscribedDps = view.GetDatapointsToSubscribe(); }));

            // Only datapoints not already in module.SubscribedDatapoints are refreshed, shown and
            // subscribed. subscribedDps still keeps the full list from the view, and that whole
            // list is what the unsubscribe and Dispose paths release.
            if (subscribedDps.Count > 0)
            {
                var dpsToSubscribe = new List<Datapoint>();
                foreach (var dp in subscribedDps)
                {
                    if (!module.SubscribedDatapoints.Contains(dp))
                    {
                        dpsToSubscribe.Add(dp);
                        dp.UpdateAttributes(Dorvodor.IQ.Xvds.DatapointAttributes.Current | Dorvodor.IQ.Xvds.DatapointAttributes.Units);
                        RootWorkItem.Invoke(new Action(() => view.UpdateDatapointValue(dp)));
                    }
                }

                module.SubscribeDatapoints(dpsToSubscribe);
            }
        }

        private void view_UnsubscribeAssociatedDatapoints(object sender, EventArgs e)
        {
            if ((subscribedDps != null) && (subscribedDps.Count > 0))
            {
                module.UnsubscribeDatapoints(subscribedDps);
                subscribedDps.Clear();
                // With the list set to null, the null checks here and in Dispose make a second
                // release do nothing.
                subscribedDps = null;
            }
        }

        #endregion

        public void ParseMessage(string message)
        {
            short testCommand = 0;
            // Trailing separators are removed first, so Split yields no empty last field.
            message = message.TrimEnd('§');
            string[] subString = message.Split('§');
            int fieldIndex = 0;

            testCommand = Int16.Parse(subString[fieldIndex++]);

            switch (testCommand)
            {
                case (short)TestCommand.StartSpecialTest:
                    {
                        HandleStartSpecialTestMessage(subString);
                        break;
                    }

                case (short)TestCommand.SpecialTestComplete:
                    {
                        view.Invoke(new Action(() =>
                        {
                            view.HideBusyMessage();
                        }));

                        // On completion the busy message is hidden and a Cancel command is sent
                        // back through the quit handler.
                        view_QuitTestButtonClicked(null, null);
                        break;
                    }

                case (short)TestCommand.ExecuteRoutineReturnCode:
                    {
                        view.Invoke(new Action(() =>
                        {
                            view.HideBusyMessage();
                            view.StartButtonEnabled = true;
                            view.QuitButtonEnabled = true;
                            // Fields 1 to 3 carry the message text, a buttons code and an icon
                            // code, shown under the "Parameter Details" caption.
                            string displayMessage = subString[fieldIndex++];
                            int buttons = Convert.ToInt32(subString[fieldIndex++]);
                            int icon = Convert.ToInt32(subString[fieldIndex++]);
                            view.ShowMessage(displayMessage, "Parameter Details", buttons, icon);
                        }));

                        break;
                    }
            }
        }

        public int GetAssociatedParameters(int associatedCatId)
        {
            // With no associated list, nothing is shown or subscribed and the caller skips asking
            // the view.
            if ((associatedDps == null) || (associatedDps.Count == 0))
                return 0;

            IList<Datapoint> parameterList = new List<Datapoint>();

            foreach (Datapoint dp in associatedDps)
            {
                dp.UpdateDescriptions();
                dp.UpdateAttributes(Dorvodor.IQ.Xvds.DatapointAttributes.Current | Dorvodor.IQ.Xvds.DatapointAttributes.Units);
                parameterList.Add(dp);
            }
            if (parameterList.Count > 0)
            {
                // The whole list is shown in one call and subscribed; the returned count tells
                // HandleStartSpecialTestMessage whether to ask the view for more.
                RootWorkItem.Invoke(new Action(() => view.ShowParameters(parameterList)));
                module.SubscribeDatapoints(parameterList);
            }
            return parameterList.Count;
        }

        public void Dispose()
        {
            // The module handler is removed first, so no datapoint update reaches the view while
            // it is being torn down.
            module.DatapointReceived -= module_DatapointReceived;
            
            if (subscribedDps != null && subscribedDps.Count() > 0)
            {
                module.UnsubscribeDatapoints(subscribedDps);
                subscribedDps.Clear();
                subscribedDps = null;
            }

            // The view is closed through RootWorkItem.Invoke after the subscriptions are released.
            RootWorkItem.Invoke(new Action(() => Utility.CloseView(view)));
        }
    }
}
