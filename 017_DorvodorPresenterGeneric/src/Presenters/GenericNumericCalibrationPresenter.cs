/*
 * Runs a numeric calibration dialog by turning view events into §-delimited messages sent through
 * the module, and messages from the module back into view updates. ParseMessage is the entry point
 * for module messages. A start-special-test message creates the target datapoint, reads its
 * limits, shows and subscribes the associated parameters, then starts listening for datapoint
 * updates. An entered value must pass CheckBounds against the stored minimum and maximum strings
 * before a start message goes out. View work is passed through RootWorkItem.Invoke, and Dispose
 * detaches handlers, unsubscribes datapoints and closes the view.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.PluginSupport;
using Dorvodor.IQ.Xvds;
using Dorvodor.Presenter.Generic.Properties;
using OpenNETCF.IoC;
using Dorvodor.Presenter.Plugin.Base.Model;
using Dorvodor.Presenter.Generic.Views;
using Dorvodor.Presenter.Plugin.Base;
using Dorvodor.Presenter.Plugin.Base.Views;

namespace Dorvodor.Presenter.Generic.Presenters
{
    public class GenericNumericCalibrationPresenter : IGenericPresenter, IDisposable
    {
        #region Class Fields

        /// <summary>
        /// Passed to view.ShowMessage as the button and icon codes for the local out-of-range
        /// message.
        /// </summary>
        private const int MessageButtonsOk = 0;
        private const int MessageIconInformation = 64;

        private Module module;
        private Datapoint datapoint;
        private IGenericNumericCalibrationView view;
        /// <summary>
        /// Both limits are set by SetMinMaxLimits; an empty or "N/A" value in either one turns
        /// range checking off.
        /// </summary>
        private string minimumValue;
        private string maximumValue;
        private string infoText = string.Empty;
        /// <summary>
        /// Refilled from the view on each subscribe and set to null after an unsubscribe or
        /// Dispose, so readers check for null.
        /// </summary>
        private IList<Datapoint> subscribedDps = new List<Datapoint>();
        private IList<Datapoint> associatedDps = new List<Datapoint>();

        /// <summary>
        /// Set from the start message and passed to the info screen model.
        /// </summary>
        public int testID;

        #endregion Class Fields

        #region Constructors

        /// <summary>
        /// Only view events are wired here; module.DatapointReceived is attached later, when a
        /// start message is handled.
        /// </summary>
        public GenericNumericCalibrationPresenter(Module module, IGenericNumericCalibrationView view, string infoTextHTML, List<Datapoint> parameters)
        {
            this.module = module;
            this.view = view;

            this.infoText = infoTextHTML;

            this.view.InfoButtonVisible = !string.IsNullOrEmpty(infoText);
            // This replaces the default empty list and may be null, which GetAssociatedParameters
            // guards against.
            this.associatedDps = parameters;            

            this.view.NewValue += new EventHandler<GenericEventArgs<string>>(StartTestBtnClicked);
            this.view.SubscribeAssociatedDataPoints += new EventHandler(SubscribeAssociatedDPs);
            this.view.UnsubscribeAssociatedDatapoints += new EventHandler(UnsubscribeAssosicatedDPs);

            this.view.ShowInfoText += new EventHandler(view_ShowInfoText);

            this.view.QuitTestButtonClicked += new EventHandler(view_QuitTest);

            this.view.StartButtonText = Resources.Update;
            this.view.QuitButtonText = Resources.Close;
        }

        #endregion Constructors

        #region private Methods

        /// <summary>
        /// An unparsable entry is rejected whenever limits are enforced.
        /// </summary>
        private bool CheckBounds(string newValue)
        {
            double newDouble = 0;
            bool parsed = ParseHelper.TryParse(newValue, out newDouble);
            // A missing limit accepts any entry, even one that does not parse.
            if (string.IsNullOrEmpty(minimumValue) || string.IsNullOrEmpty(maximumValue))
            {
                return true;
            }
            else if (minimumValue.Equals("N/A", StringComparison.OrdinalIgnoreCase)
                || maximumValue.Equals("N/A", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            try
            {
                // Limits are parsed with the invariant culture and thousands separators allowed,
                // so "1,000" is 1000; a limit that does not parse throws FormatException and the
                // entry is rejected.
                double min = double.Parse(minimumValue, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture);
                double max = double.Parse(maximumValue, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture);

                // Both ends are inclusive: with min "0" and max "100", an entry of "100" passes
                // and "100.5" fails.
                return parsed && newDouble >= min && newDouble <= max;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        void view_ShowInfoText(object sender, EventArgs e)
        {
            InfoTextModel model = new InfoTextModel
            {
                Html = infoText,
                TestId = testID,
                TestName = datapoint != null ? datapoint.LongDescription : string.Empty
            };

            ApplicationController.NavigateTo("view:infoscreenview", model);
        }

        /// <summary>
        /// Both buttons are disabled before validation; on a range failure both are re-enabled,
        /// and after a send both stay disabled until a ProgramHeadCalibration reply re-enables
        /// them.
        /// </summary>
        void StartTestBtnClicked(object sender, GenericEventArgs<string> e)
        {
            // Disabling both buttons first stops a second click while this one is still being
            // handled.
            view.StartButtonEnabled = false;
            view.QuitButtonEnabled = false;

            if (!CheckBounds(e.Value))
            {
                view.ShowMessage("Value is out of range.", "Parameter Details", MessageButtonsOk, MessageIconInformation);
                view.StartButtonEnabled = true;
                view.QuitButtonEnabled = true;
                return;
            }

            // {0:d} writes the enum as its integer, so an entry of "12.5" becomes "<command
            // number>§12.5§".
            string updateMessage = string.Format("{0:d}§{1}§", TestCommand.StartSpecialTest, e.Value);
            module.SendMessageResponse(0, updateMessage);
        }

        void view_QuitTest(object sender, EventArgs e)
        {
            // The stop command carries no value field.
            string stopMessage = string.Format("{0:d}§", TestCommand.StopSpecialTest);
            module.SendMessageResponse(0, stopMessage);
        }

        private void DetachEventHandlers()
        {
            // Removing a new delegate instance still detaches the handler, because delegates
            // compare equal by target and method.
            module.DatapointReceived -= new DatapointReceivedEventHandler(module_DatapointReceived);
            RootWorkItem.Invoke(() =>
            {
                view.NewValue -= StartTestBtnClicked;
                view.QuitTestButtonClicked -= view_QuitTest;
                view.SubscribeAssociatedDataPoints -= SubscribeAssociatedDPs;
                view.UnsubscribeAssociatedDatapoints -= UnsubscribeAssosicatedDPs;
                view.ShowInfoText -= view_ShowInfoText;
            });
        }

        void module_DatapointReceived(object sender, DatapointReceivedEventArgs e)
        {
            // Attributes are refreshed before the view sees the datapoint.
            e.Datapoint.UpdateAttributes(DatapointAttributes.EnglishValue | DatapointAttributes.MetricValue);

            RootWorkItem.Invoke(() =>
            {
                // The tested datapoint updates the current-value display, and every other
                // datapoint goes to the associated-parameter values.
                if (datapoint != null && e.Datapoint.Id == datapoint.Id)
                {
                    view.UpdateCurrentValue(e.Datapoint);
                }
                else
                {
                    view.UpdateDatapointValues(e.Datapoint);
                }
            });
        }

        private void SubscribeAssociatedDPs(object sender, EventArgs e)
        {
            RootWorkItem.Invoke(() =>
            {
                subscribedDps = view.GetDatapointsToSubscribe();
            });

            if (subscribedDps.Count > 0)
            {
                List<Datapoint> spDpList = new List<Datapoint>();
                foreach (Datapoint dp in subscribedDps)
                {
                    // Datapoints the module already subscribes to are not subscribed again, but
                    // they stay in subscribedDps.
                    if (!module.SubscribedDatapoints.Contains(dp))
                    {
                        spDpList.Add(dp);
                        dp.UpdateAttributes(DatapointAttributes.EnglishValue | DatapointAttributes.MetricValue);
                        // Each iteration gets its own foreach variable, so each lambda refers to
                        // its own dp.
                        Action updateValue = () =>
                        {
                            view.UpdateDatapointValues(dp);
                        };

                        RootWorkItem.Invoke(updateValue);
                    }
                }
                // This can be an empty list when every datapoint was already subscribed.
                module.SubscribeDatapoints(spDpList);
            }
        }

        private void UnsubscribeAssosicatedDPs(object sender, EventArgs e)
        {
            if (subscribedDps != null && subscribedDps.Count > 0)
            {
                module.UnsubscribeDatapoints(subscribedDps);
                subscribedDps.Clear();
                // A later subscribe call reassigns the list from the view.
                subscribedDps = null;
            }
        }

        public int GetAssociatedParameters(int associatedCatId)
        {
            // With no parameters, the view is not asked to show any and 0 is returned.
            if (associatedDps == null || associatedDps.Count == 0)
            {
                return 0;
            }
            IList<Datapoint> parameterList = new List<Datapoint>();

            foreach (Datapoint datapoint in associatedDps)
            {
                // Descriptions and values are refreshed before the list goes to the view.
                datapoint.UpdateDescriptions();
                datapoint.UpdateAttributes(DatapointAttributes.EnglishValue | DatapointAttributes.MetricValue);
                parameterList.Add(datapoint);
            }
            if (parameterList.Count > 0)
            {
                Action showParameter = () =>
                {
                    view.ShowParameters(parameterList);
                };

                RootWorkItem.Invoke(showParameter);
            }
            return parameterList.Count;
        }

        /// <summary>
        /// Fields: [0] message id, [1] not read here, [2] datapoint id, [3] associated category id,
        /// [4] test id, [5] and [6] optional min and max. For "id§x§17§3§42§0§100", dpId is 17,
        /// testID is 42 and the limits are "0" and "100". A malformed number makes Parse throw.
        /// </summary>
        private void HandleStartSpecialTestMessage(string[] subString)
        {
            short ndx = 2;
            uint dpId = uint.Parse(subString[ndx++]);
            datapoint = module.CreateDatapoint(dpId);
            int associatedCatId = int.Parse(subString[ndx++]);
            testID = int.Parse(subString[ndx++]);

            // Associated datapoints are subscribed only when there are parameters to show.
            int paramcount = GetAssociatedParameters(associatedCatId);
            if (paramcount > 0)
            {
                SubscribeAssociatedDPs(null, null);
            }

            // If no datapoint is created, limits and subscription are skipped, but line controls
            // are still processed and the receive handler is still attached.
            if (datapoint != null)
            {
                datapoint.UpdateAttributes(DatapointAttributes.EnglishValue | DatapointAttributes.MetricValue
                | DatapointAttributes.EnglishValueMinimum | DatapointAttributes.EnglishValueMaximum
                | DatapointAttributes.MetricValueMinimum | DatapointAttributes.MetricValueMaximum);

                datapoint.UpdateDescriptions();

                Action updateDialog = () =>
                {
                    view.TestName = datapoint.LongDescription;
                    view.UpdateCurrentValue(datapoint);
                };

                RootWorkItem.Invoke(updateDialog);

                // ndx is 5 here, the position of the optional minimum.
                SetMinMaxLimits(datapoint, subString, ndx);

                module.SubscribeDatapoints(new List<Datapoint> { datapoint });
            }

            RootWorkItem.Invoke(() =>
            {
                view.ProcessLineControls();
            });

            // The handler is attached here and removed only in DetachEventHandlers.
            module.DatapointReceived += new DatapointReceivedEventHandler(module_DatapointReceived);
        }

        private void SetMinMaxLimits(Datapoint datapoint, string[] subString, int index)
        {
            // More than five fields means the message carries its own limits. If only the minimum
            // is present, the maximum becomes empty, and CheckBounds then accepts any entry.
            if (subString.Length > 5)
            {
                minimumValue = subString[index++];
                maximumValue = subString.Length > index ? subString[index++] : string.Empty;
            }
            else
            {
                // Otherwise the limits come from the datapoint, in the module's unit system.
                if (module.UnitType == UnitType.English)
                {
                    this.datapoint.UpdateAttributes(DatapointAttributes.EnglishValueMinimum | DatapointAttributes.EnglishValueMaximum);
                    minimumValue = datapoint.EnglishValueMinimum;
                    maximumValue = datapoint.EnglishValueMaximum;
                }
                else
                {
                    this.datapoint.UpdateAttributes(DatapointAttributes.MetricValueMinimum | DatapointAttributes.MetricValueMaximum);
                    minimumValue = datapoint.MetricValueMinimum;
                    maximumValue = datapoint.MetricValueMaximum;
                }
            }
            RootWorkItem.Invoke(() =>
            {
                view.UpdateMinMaxValues(minimumValue, maximumValue, datapoint.Units);
                // The width fits the longer limit string; for "-10" and "250.5" it is 5.
                view.UpdateTextBoxWidth(Math.Max(minimumValue.Length, maximumValue.Length));
            });
        }

        #endregion private Methods
        #region IGenericPresenter methods

        public void ParseMessage(string message)
        {
            int fieldIndex = 0;
            short messageId = 0;

            // Trailing § characters are removed so no empty last field is produced; "12§a§b§"
            // splits into ["12","a","b"].
            message = message.TrimEnd(new char[] { '§' });
            messageId = short.Parse(message.Split('§')[fieldIndex++]);

            string[] subString = message.Split('§');
            switch ((PluginMessageID)messageId)
            {
                case PluginMessageID.StartSpecialTest:
                    HandleStartSpecialTestMessage(subString);
                    break;

                // The current value is refreshed and shown, and then a stop message is sent back
                // to the module.
                case PluginMessageID.StopSpecialTest:
                    Action resetView = () =>
                        {
                            view.HideBusyMessage();
                            datapoint.UpdateAttributes(DatapointAttributes.EnglishValue | DatapointAttributes.MetricValue);
                            view.UpdateCurrentValue(datapoint);
                            view_QuitTest(null, null);
                        };

                    RootWorkItem.Invoke(resetView);
                    break;

                // fieldIndex is 1 after the id is read, so the lambda reads the text from field 1,
                // the message type from field 2 and a third number from field 3. The message type
                // is passed on as the ShowMessage button code.
                case PluginMessageID.ProgramHeadCalibration:
                    Action progHeadCalAction = () =>
                    {
                        view.HideBusyMessage();
                        // These re-enable the buttons that StartTestBtnClicked left disabled after
                        // a send.
                        view.StartButtonEnabled = true;
                        view.QuitButtonEnabled = true;

                        string messageText = subString[fieldIndex++];
                        int messageType = Convert.ToInt32(subString[fieldIndex++]);
                        Convert.ToInt32(subString[fieldIndex++]);

                        view.ShowMessage(messageText, "Parameter Details", messageType, MessageIconInformation); 
                    };
                    RootWorkItem.Invoke(progHeadCalAction);
                    break;
                // Other message ids are ignored.
                default:
                    break;
            }
        }

        public void Dispose()
        {
            // Handlers are detached first, so no update reaches the view while datapoints are
            // unsubscribed.
            DetachEventHandlers();
            if (datapoint != null)
            {
                module.UnsubscribeDatapoints(new List<Datapoint> { datapoint });
                datapoint = null;
            }
            if (subscribedDps != null && subscribedDps.Count > 0)
            {
                module.UnsubscribeDatapoints(subscribedDps);
                subscribedDps.Clear();
                subscribedDps = null;
            }

            // The view is closed last, after every subscription is released.
            RootWorkItem.Invoke(() => Utility.CloseView(view));
        }

        #endregion IGenericPresenter methods
    }
}
