/*
 * Drives a numeric test screen. A value entered in the view is sent as an ExecuteRoutine command
 * to the module's Test subsystem, and ParseMessage turns the replies into status text, button
 * states and messages. A StartSpecialTest message must arrive first. It creates the test
 * datapoint, lists and subscribes the associated parameters, fills the view with the datapoint's
 * name, value and range, subscribes the datapoint, and attaches the datapoint-received handler.
 * Incoming values go to the current-value display or the parameter list by comparing IDs. Dispose
 * detaches handlers, unsubscribes both sets and closes the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Dorvodor.IQ.PluginSupport;
using Dorvodor.IQ.Xvds;
using Dorvodor.Presenter.Generic.Properties;
using Dorvodor.Presenter.Generic.Views;
using Dorvodor.Presenter.Plugin.Base;
using Dorvodor.Presenter.Plugin.Base.Model;
using Dorvodor.Presenter.Plugin.Base.Views;

using OpenNETCF.IoC;
using MessageBoxIcons = Dorvodor.Presenter.Plugin.Base.CommonMessageBoxIcon;

namespace Dorvodor.Presenter.Generic.Presenters
{
    public class NumericTestPresenter : IGenericPresenter, IDisposable
    {
        #region Members Variables

        private Module module;
        /// <summary>
        /// The test's target datapoint, null until StartSpecialTest; its ID tells its updates apart
        /// from those of associated parameters.
        /// </summary>
        private Datapoint datapoint;
        private INumericTestView view;

        private string infoText = string.Empty;
        /// <summary>
        /// Replaced by each subscribe with the datapoints actually subscribed, and released by the
        /// unsubscribe handler and Dispose.
        /// </summary>
        private IList<Datapoint> subscribedDps = new List<Datapoint>();
        private IList<Datapoint> associatedDps = new List<Datapoint>();

        /// <summary>
        /// Set from field 4 of StartSpecialTest and passed to the info screen.
        /// </summary>
        public int testID;
        #endregion

        #region Constructor

        public NumericTestPresenter(Module module, INumericTestView view, string infoTextHTML, List<Datapoint> parameters)
        {
            this.module = module;
            this.view = view;
            infoText = infoTextHTML;
            // The info button appears only when there is info HTML to show.
            view.InfoButtonVisible = !string.IsNullOrEmpty(infoText);
            associatedDps = parameters;

            this.view.NewVaule += StartTestBtnClicked;
            this.view.UserCancel += QuitTestBtnClicked;

            this.view.SubscribeAssociatedDataPoints += SubscribeAssociatedDPs;
            this.view.UnsubscribeAssociatedDatapoints += UnsubscribeAssosicatedDPs;
            this.view.ShowInfoText += view_ShowInfoText;
        }

        #endregion

        #region View Event Handlers

        private void view_ShowInfoText(object sender, EventArgs e)
        {
            // datapoint is only set once StartSpecialTest has been handled; before that the test
            // name is left empty.
            var infoTextModel = new InfoTextModel { Html = infoText, TestId = testID, TestName = datapoint != null ? datapoint.LongDescription : string.Empty };
            ApplicationController.NavigateTo("view:infoscreenview", infoTextModel);
        }

        #endregion

        #region View Events

        private void StartTestBtnClicked(object sender, GenericEventArgs<string> e)
        {
           // Status reads in progress and both buttons are disabled before sending.
           // ExecuteRoutineReturnCode, SpecialTestComplete or SendMessageError enables them again.
           view.Invoke(new Action(() =>
                                      {
                                          view.TestStatus = Resources.InProgress;
                                          view.StartButtonEnabled = false;
                                          view.QuitButtonEnabled = false;
                                      }));

            // The entered value is sent as text, giving "<command>§<value>§", where {0:d} writes
            // the command as its number.
            string message = string.Format("{0:d}§{1}§", TestCommand.ExecuteRoutine, e.Value);
            module.SendMessageResponse((short)MultiScanLib.MultiScanIds.VCommSubsystemId.Test, message);
        }

        private void QuitTestBtnClicked(object sender, EventArgs e)
        {
            // A cancel holds just the command number and a trailing separator.
            string message = string.Format("{0:d}§", TestCommand.Cancel);
            module.SendMessageResponse((short)MultiScanLib.MultiScanIds.VCommSubsystemId.Test, message);
        }

        private void DetachEventHandlers()
        {
            // The module handler comes off first, so no value reaches the view after this point.
            module.DatapointReceived -= module_DatapointReceived;

            // The view events are unhooked through RootWorkItem.Invoke.
            RootWorkItem.Invoke(new Action(() =>
            {
                view.NewVaule -= StartTestBtnClicked;
                view.QuitTestButtonClicked -= QuitTestBtnClicked;

                view.SubscribeAssociatedDataPoints -= SubscribeAssociatedDPs;
                view.UnsubscribeAssociatedDatapoints -= UnsubscribeAssosicatedDPs;
            }));
        }

        #endregion

        #region Module Datapoint Event
        private void module_DatapointReceived(object sender, DatapointReceivedEventArgs e)
        {
            // Current value, units, immediate value and range info are refreshed before the
            // datapoint is routed.
            e.Datapoint.UpdateAttributes(Dorvodor.IQ.Xvds.DatapointAttributes.Current |
                        Dorvodor.IQ.Xvds.DatapointAttributes.Units |
                        Dorvodor.IQ.Xvds.DatapointAttributes.Immediate |
                        Dorvodor.IQ.Xvds.DatapointAttributes.RangeInfo);

            // Before StartSpecialTest, datapoint is null and every update goes to the
            // associated-parameter list.
            if (datapoint != null && e.Datapoint.Id == datapoint.Id)
            {
                RootWorkItem.Invoke(new Action(() => view.UpdateCurrentValue(e.Datapoint)));
            }
            else
            {
                RootWorkItem.Invoke(new Action(() => view.UpdateDatapointValues(e.Datapoint)));
            }
        }
        #endregion

        #region Subscribe/Unsubscribe Associated Datapoints

        private void SubscribeAssociatedDPs(object sender, EventArgs e)
        {
            // The list is read on the view's thread; subscribedDps then keeps only the datapoints
            // subscribed here, so a later unsubscribe acts on those.
            view.Invoke(new Action(() => { subscribedDps = view.GetDatapointsToSubscribe(); }));

            // Datapoints already in module.SubscribedDatapoints are skipped; each new one is
            // refreshed and shown with its value before the single subscribe call.
            if (subscribedDps.Count > 0)
            {
                var dpsToSubscribe = new List<Datapoint>();
                foreach (var dp in subscribedDps)
                {
                    if (!module.SubscribedDatapoints.Contains(dp))
                    {
                        dpsToSubscribe.Add(dp);
                        dp.UpdateAttributes(Dorvodor.IQ.Xvds.DatapointAttributes.Current | Dorvodor.IQ.Xvds.DatapointAttributes.Units);
                        RootWorkItem.Invoke(new Action(() => view.UpdateDatapointValues(dp)));
                    }
                }
                module.SubscribeDatapoints(dpsToSubscribe);
                subscribedDps = dpsToSubscribe;
            }
        }

        private void UnsubscribeAssosicatedDPs(object sender, EventArgs e)
        {
            if ((subscribedDps != null) && (subscribedDps.Count > 0))
            {
                module.UnsubscribeDatapoints(subscribedDps);
                // The list is cleared but kept, so a later unsubscribe or Dispose finds it empty
                // and does nothing.
                subscribedDps.Clear();
            }
        }

        public int GetAssociatedParameters(int associatedCatId)
        {
            // Each parameter is refreshed and shown one at a time. Nothing is subscribed here; the
            // count only tells the caller whether to ask the view for subscriptions.
            IList<Datapoint> parameterList = new List<Datapoint>();

            foreach (Datapoint dp in associatedDps)
            {
                parameterList.Add(dp);
            }

            if (parameterList.Count > 0)
            {
                foreach (Datapoint dp in parameterList)
                {
                    dp.UpdateDescriptions();
                    dp.UpdateAttributes(Dorvodor.IQ.Xvds.DatapointAttributes.Current |
                                  Dorvodor.IQ.Xvds.DatapointAttributes.Units);

                    RootWorkItem.Invoke(new Action(() => view.ShowParameters(dp)));
                }
            }
            return parameterList.Count;
        }

        #endregion

        #region Event Handlers

        private void HandleStartSpecialTestMessage(string[] subString)
        {
            // Field 0 is the command and field 1 is skipped; fields 2 to 4 are datapoint id,
            // category id and test id, so "c§x§1001§5§12" gives datapoint 1001, category 5 and
            // test 12.
            int index = 2;
            uint dataPointId = UInt32.Parse(subString[index++]);
            datapoint = module.CreateDatapoint(dataPointId);

            int categoryId = Int32.Parse(subString[index++]);
            testID = Int32.Parse(subString[index++]);
            int numOfParams = 0;
            numOfParams = GetAssociatedParameters(categoryId);

            // The view is asked which datapoints to subscribe only when parameters were shown.
            if (numOfParams > 0)
                SubscribeAssociatedDPs(null, null);

            if (datapoint != null)
            {
                // Range info and descriptions are loaded here so the minimum, maximum and long
                // description used below are filled in.
                datapoint.UpdateAttributes(DatapointAttributes.Current |
                                Dorvodor.IQ.Xvds.DatapointAttributes.Units |
                                Dorvodor.IQ.Xvds.DatapointAttributes.Descriptions |
                                Dorvodor.IQ.Xvds.DatapointAttributes.Immediate |
                                Dorvodor.IQ.Xvds.DatapointAttributes.RangeInfo);

                datapoint.UpdateDescriptions();
                RootWorkItem.Invoke(new Action(() =>
                {
                    view.TestName = datapoint.LongDescription;
                    view.UpdateCurrentValue(datapoint);
                    // The unit label follows the module's unit type: English units when it is
                    // English, metric otherwise.
                    view.UpdateMinMaxValues(datapoint.MinimumValue, datapoint.MaximumValue, ((module.UnitType == UnitType.English) ? datapoint.EnglishUnits : datapoint.MetricUnits));
                    view.DoFinalControlChanges();
                }));
            }

            // The test datapoint is subscribed on its own, apart from the associated ones, and
            // Dispose releases it on its own as well.
            var listNewDatapoint = new List<Datapoint>();
            listNewDatapoint.Add(datapoint);
            module.SubscribeDatapoints(listNewDatapoint);

            // The handler is attached last, so updates arrive only once the view has been filled
            // in.
            module.DatapointReceived += module_DatapointReceived;
        }

        private void HandleSendMessageError(string[] subString)
        {
            // Fields 2 to 5 are description, data, buttons and icon. For example "c§x§Pump§§1§"
            // has empty data, replaced by the unknown-error text, and an empty icon, which
            // defaults to Error. It shows "Pump : <that text>" with buttons 1.
            int index = 2;
            string displayMessage;
            string description = subString[index++];
            string data = subString[index++];
            string buttonsText = subString[index++];
            string iconText = subString[index];
            // The buttons field has no default and must hold an integer.
            int buttons = Int32.Parse(buttonsText);
            if (string.IsNullOrEmpty(data))
                data = Resources.TestUnknownErrorMessage;
            int icon;
            if (string.IsNullOrEmpty(iconText))
                icon = (int)MessageBoxIcons.Error;
            else
                icon = Int32.Parse(iconText);
            displayMessage = String.Format("{0} : {1}", description, data);
            view.Invoke(new Action(() =>
            {
                view.HideBusyMessage();
                view.ShowMessage(displayMessage, buttons, icon);
                view.TestStatus = string.Empty;
                view.StartButtonEnabled = true;
                view.QuitButtonEnabled = true;
            }));
        }

        public String GetReturnCodeStatus(int status)
        {
            // Codes above 0xFFFF (65535), such as 70000, give "Test failed."; all others are
            // looked up in ServiceRoutineCodes.
            if (status > 0xFFFF)
                return ("Test failed.");
            else
                return ServiceRoutineCodes.GetReturnCodeStatus(status);
        }

        #endregion

        public void ParseMessage(string message)
        {

            short testCommand = 0;
            // Trailing separators are not trimmed here, so a message ending in '§' yields an empty
            // last element.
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
                            // On completion the status shows Completed and both buttons are
                            // enabled again.
                            view.TestStatus = Resources.Completed;
                            view.StartButtonEnabled = true;
                            view.QuitButtonEnabled = true;
                        }));
                        break;
                    }

                case (short)TestCommand.ExecuteRoutineReturnCode:
                    {
                        view.Invoke(new Action(() =>
                        {
                            view.HideBusyMessage();
                            // Field 1 is the status code; the pre-increment then jumps to field 3,
                            // and non-empty text there replaces the status. "c§3§x§Done§" first
                            // shows the text for code 3, then "Done".
                            view.TestStatus = GetReturnCodeStatus(Int32.Parse(subString[fieldIndex++]));
                            if (++fieldIndex < subString.Length)
                            {
                                if (!string.IsNullOrEmpty(subString[fieldIndex]))
                                    view.TestStatus = subString[fieldIndex];
                            }
                            view.StartButtonEnabled = true;
                            view.QuitButtonEnabled = true;
                        }));
                        break;
                    }

                case (short)TestCommand.SendMessageError:
                    {
                        // Error replies show their text in a message box and reset the status and
                        // buttons.
                        HandleSendMessageError(subString);
                        break;
                    }
            }

        }

        public void Dispose()
        {
            // Handlers are detached before unsubscribing, so no value arrives while subscriptions
            // are released.
            DetachEventHandlers();

            var dpsToUnsubscribe = new List<Datapoint>();
            dpsToUnsubscribe.Add(datapoint);
            module.UnsubscribeDatapoints(dpsToUnsubscribe);

            // The associated datapoints are released after the test datapoint, then the list is
            // cleared and set to null.
            if ((subscribedDps != null) && (subscribedDps.Count > 0))
            {
                module.UnsubscribeDatapoints(subscribedDps);
                subscribedDps.Clear();
                subscribedDps = null;
            }
            // The view is closed last, through RootWorkItem.Invoke.
            RootWorkItem.Invoke(new Action(() =>
                                               {
                                                   Utility.CloseView(view);
                                               }));
        }
    }
}
