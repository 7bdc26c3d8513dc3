/*
 * Runs an enumeration-style test screen. It parses §-delimited messages from the module in
 * ParseMessage, updates the view and sends command strings back through
 * module.SendMessageResponse. The start-test message sets up the state the other paths read: it
 * creates the test datapoint, records the test id, splits the associated datapoints into shown
 * parameters and an execution-status datapoint, subscribes the view's chosen datapoints and fills
 * the selectable items. Selecting an item sends an ENUM command, or aborts when the Start button
 * shows other text. Success, failure and error messages then set the status text and the Start
 * button. Dispose detaches handlers, releases subscriptions and closes the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Globalization;
using Dorvodor.IQ.PluginSupport;
using Dorvodor.IQ.Xvds;
using Dorvodor.Presenter.Generic.Views;
using Dorvodor.Presenter.Plugin.Base;
using Dorvodor.Presenter.Plugin.Base.Model;
using OpenNETCF.IoC;


namespace Dorvodor.Presenter.Generic.Presenters
{
    public class EnumerationTestPresenter : IGenericPresenter, IDisposable
    {
        private Module module;
        private IEnumerationTestView view;
        private string infoText;
        /// <summary>
        /// Created from the id in the start-test message; its long description is shown as the view
        /// title, used as the info screen's test name and checked for test 6.
        /// </summary>
        private Datapoint datapoint;
        /// <summary>
        /// The associated datapoint whose description ends with "executionstatus"; its value
        /// becomes the failure text when the failure status index is 94.
        /// </summary>
        private Datapoint resultsDP;
        /// <summary>
        /// Stays 0 until a start-test message sets it; tests 6 and 10 change how items are read and
        /// how a selection is handled.
        /// </summary>
        private int testID;
        private List<EnumItem> items = new List<EnumItem>();
        /// <summary>
        /// Holds the list last returned by the view, including datapoints the module was already
        /// subscribed to; the unsubscribe handler and Dispose release this whole list.
        /// </summary>
        private IList<Datapoint> subscribedDps = new List<Datapoint>();
        private List<Datapoint> associatedDatapoints = new List<Datapoint>();

        public EnumerationTestPresenter(Module module, IEnumerationTestView view, string infoTextHTML, List<Datapoint> datapoints)
        {
            this.module = module;
            this.view = view;
            infoText = infoTextHTML;
            view.InfoButtonVisible = !String.IsNullOrEmpty(infoText);
            this.view.ItemSelected += new EventHandler<GenericEventArgs<EnumItem>>(view_ItemSelected);
            this.view.QuitTestButtonClicked += new EventHandler(view_QuitTest);
            this.view.SubscribeAssociatedDataPoints += new EventHandler(view_SubscribeAssociatedDPs);
            this.view.UnsubscribeAssociatedDatapoints += new EventHandler(view_UnsubscribeAssosicatedDPs);
            this.view.ShowInfoText += new EventHandler(InfoButtonClicked);
            // Replaces the initial empty list with the caller's list; GetAssociatedParameters
            // reads it later.
            associatedDatapoints = datapoints;
        }

        void view_QuitTest(object sender, EventArgs e)
        {
            view_UnsubscribeAssosicatedDPs(null, null);
            // "{0:d}" writes the enum's numeric value, and § ends the field, matching the trailing
            // § that ParseMessage trims from incoming messages.
            String messageString = string.Format("{0:d}§", TestCommand.TEST_COMPLETE);
            module.SendMessageResponse(0, messageString);
        }

        void view_ItemSelected(object sender, GenericEventArgs<EnumItem> e)
        {
            string startButtonText = string.Empty;
            // The local is read right after Invoke returns, so the check relies on the action
            // having run by then; if it still holds the empty string, the abort path is taken.
            RootWorkItem.Invoke(new Action(() => startButtonText = view.StartButtonText));
            if (startButtonText != "Start")
            {
                HandleAbortButtonClick();
                return;
            }

            StringBuilder builder = new StringBuilder();
            builder.AppendFormat(CultureInfo.InvariantCulture, "{0:d}§", TestCommand.ENUM);
            // For example, item id 3 gives ENUM's number, then "§3§".
            builder.AppendFormat(CultureInfo.InvariantCulture, "{0}§", e.Value.Id);

            //Logic to display test instructions
            if (testID == 10)
            {
                // For test 10, picking item 2 only shows an instruction and returns, so nothing is
                // sent to the module and the status never changes to in progress.
                if (e.Value.Id == 2)    // Monitor
                {
                    RootWorkItem.Invoke(new Action(() => view.TestStatus = "Monitor the Sensor Values with Engine Running."));
                    return;
                }
            }

            RootWorkItem.Invoke(new Action(() => view.TestStatus = "Test in progress..."));
            module.SendMessageResponse(0, builder.ToString());
        }

        /// <summary>
        /// Attached in HandleStartTestMessage; refreshes the datapoint's attributes before the view
        /// reads its value.
        /// </summary>
        void module_DatapointReceived(object sender, DatapointReceivedEventArgs e)
        {
            e.Datapoint.UpdateAttributes(DatapointAttributes.AllData);
            RootWorkItem.Invoke(new Action(() => this.view.UpdateDatapointValues(e.Datapoint)));
        }

        private void DetachEventHandlers()
        {
            // Removing with a new delegate instance works because delegates compare equal by
            // target and method.
            module.DatapointReceived -= new DatapointReceivedEventHandler(module_DatapointReceived);

            RootWorkItem.Invoke(new Action(() =>
            {
                this.view.ItemSelected -= new EventHandler<GenericEventArgs<EnumItem>>(view_ItemSelected);
                this.view.QuitTestButtonClicked -= new EventHandler(view_QuitTest);
                this.view.SubscribeAssociatedDataPoints -= new EventHandler(view_SubscribeAssociatedDPs);
                this.view.UnsubscribeAssociatedDatapoints -= new EventHandler(view_UnsubscribeAssosicatedDPs);
            }));
        }

        private void view_SubscribeAssociatedDPs(object sender, EventArgs e)
        {
            // Only datapoints the module is not already subscribed to get refreshed, shown and
            // subscribed.
            RootWorkItem.Invoke(new Action(() => this.subscribedDps = this.view.GetDatapointsToSubscribe()));
            if (subscribedDps.Count > 0)
            {
                List<Datapoint> toSubscribe = new List<Datapoint>();
                foreach (Datapoint dp in subscribedDps)
                {
                    if (!module.SubscribedDatapoints.Contains(dp))
                    {
                        dp.UpdateAttributes(DatapointAttributes.AllData);
                        RootWorkItem.Invoke(new Action(() => this.view.UpdateDatapointValues(dp)));
                        toSubscribe.Add(dp);
                    }
                }
                module.SubscribeDatapoints(toSubscribe);
            }
        }

        private void view_UnsubscribeAssosicatedDPs(object sender, EventArgs e)
        {
            // The null check matters once Dispose has set the list to null.
            if (subscribedDps != null && subscribedDps.Count > 0)
            {
                module.UnsubscribeDatapoints(subscribedDps);
                subscribedDps.Clear();
            }
        }

        void InfoButtonClicked(object sender, EventArgs e)
        {
            // This depends on the datapoint created by the start-test message; before that
            // message the test name is left empty.
            InfoTextModel model = new InfoTextModel
                                    {
                                        Html = infoText,
                                        TestId = testID,
                                        TestName = datapoint != null ? datapoint.LongDescription : string.Empty
                                    };

            // testID is still 0 here if no start-test message has arrived.
            ApplicationController.NavigateTo("view:infoscreenview", model);
        }

        /// <summary>
        /// Refreshes every associated datapoint before checking its description; if several end
        /// with "executionstatus", the last one becomes resultsDP. A nonzero return makes
        /// HandleStartTestMessage subscribe the view's chosen datapoints.
        /// </summary>
        public int GetAssociatedParameters(int associatedCatId)
        {
            IList<Datapoint> parameterList = new List<Datapoint>();
            foreach (Datapoint dp in associatedDatapoints)
            {
                dp.UpdateDescriptions();
                dp.UpdateAttributes(DatapointAttributes.AllData);
                if (dp.LongDescription.EndsWith("executionstatus", StringComparison.CurrentCultureIgnoreCase))
                {
                    resultsDP = dp;
                }
                else
                {
                    parameterList.Add(dp);
                }
            }

            if (parameterList.Count > 0)
            {
                RootWorkItem.Invoke(new Action(() => this.view.ShowParameters(parameterList)));
            }
            return parameterList.Count;
        }

        /// <summary>
        /// Reads a count, then that many text/id field pairs, appending items whose text is not
        /// "NA" or "N/A"; fieldIndex ends on the last field consumed.
        /// </summary>
        private void GetEnumeration(string[] fields, ref int fieldIndex)
        {
            int offset = 0;
            int count = int.Parse(fields[++fieldIndex]);

            // For test 6 with a description containing both words, the sent count is ignored. With
            // f as the count's index, fields f+1 and f+2 are skipped, the pairs at f+3..f+6 become
            // items, and two more fields are skipped afterwards. This lines up with the end of the
            // list when four pairs follow the count.
            if (testID == 6 && datapoint.LongDescription.ToLower().Contains("aftertreatment")
                && datapoint.LongDescription.ToLower().Contains("hydrocarbon"))
            {
                count = 2;
                fieldIndex += 2;
                offset = 2;
            }

            for (int i = 0; i < count; i++)
            {
                String itemVal = fields[++fieldIndex];
                int itemId = int.Parse(fields[++fieldIndex]);
                // Skipped items still consume their two fields, so later positions stay aligned.
                if ((itemVal != "NA") && (itemVal != "N/A"))
                    items.Add(new EnumItem(@itemId, itemVal));
            }
            
            fieldIndex += offset;
        }

        /// <summary>
        /// Field layout after the command: datapoint id, associated category id, test id, then the
        /// enumeration. Since ParseMessage leaves fieldIndex just past the command, the
        /// pre-increments skip that next field, like the handlers that start at index 2.
        /// </summary>
        private void HandleStartTestMessage(string[] fields, ref int fieldIndex)
        {
            uint currDPId = Convert.ToUInt32(fields[++fieldIndex], CultureInfo.InvariantCulture);
            datapoint = module.CreateDatapoint(currDPId);
            int associatedCatId = int.Parse(fields[++fieldIndex]);
            // Must be set before GetEnumeration, which checks it along with datapoint.
            testID = int.Parse(fields[++fieldIndex]);

            if (datapoint != null)
            {
                datapoint.UpdateAttributes(DatapointAttributes.AllData);
                datapoint.UpdateDescriptions();
                RootWorkItem.Invoke(new Action(() => this.view.DatapointDescription = datapoint.LongDescription));
            }

            // Attached before the subscription below, so values for the newly subscribed
            // datapoints reach module_DatapointReceived.
            module.DatapointReceived += new DatapointReceivedEventHandler(module_DatapointReceived);

            if (GetAssociatedParameters(associatedCatId) > 0)
            {
                view_SubscribeAssociatedDPs(null, null);
            }

            GetEnumeration(fields, ref fieldIndex);

            RootWorkItem.Invoke(new Action(() =>
                                {
                                    view.SetDisplayedItems(items);
                                    view.CurrentValueHeaderVisibility = false;
                                    view.CurrentValueVisibility = false;
                                    view.NewValueText = "Select the test:";
                                    view.ProcessLineControls();
                                }));
        }

        private void HandleUpdateSuccess(string[] subString, ref int fieldIndex)
        {
            // Uses absolute positions: index 2 holds the status number and index 3 an optional
            // message. fieldIndex ends at 3 or 4, and ParseMessage's loop continues from there.
            fieldIndex = 2;
            int testStatus = 0;
            string status = string.Empty;

            if (fieldIndex < subString.Length)
            {
                testStatus = int.Parse(subString[fieldIndex++]);
            }

            if (subString.Length >= 4)  // have an optional status message
            {
                status = subString[fieldIndex++];
            }

            // Net effect: status 0 leaves the button reading "Start" but disabled; any other
            // status leaves it enabled.
            RootWorkItem.Invoke(new Action(() => this.view.StartButtonEnabled = true));

            switch (testStatus)
            {
                case 0:
                    RootWorkItem.Invoke(new Action(() => this.view.StartButtonText = "Start"));
                    if (string.IsNullOrEmpty(status))
                        status = "Test completed.";
                    break;

                default:
                    if (string.IsNullOrEmpty(status))
                        status = "Test completed.";
                    break;
            }

            view.Invoke(new Action(() =>
                            {
                                view.TestStatus = status;
                                if (testStatus == 0)
                                {
                                    view.StartButtonEnabled = false;
                                }
                            }));

            // For example, fields {cmd, x, "3"} give "Test completed.", an enabled button and a
            // "0" reply; status 0 or 15 and above sends no reply.
            if ((testStatus > 0) && (testStatus < 15)) //not end of message && not message
                module.SendMessageResponse(0, "0");
        }

        private void HandleUpdateFailure(string[] subString, ref int fieldIndex)
        {
            fieldIndex = 2;

            // With fewer than three fields, the status index defaults to 0.
            int statusIndex = subString.Length > 2 ? int.Parse(subString[fieldIndex]) : 0;
            string status = string.Empty;

            if (subString.Length > 3) // have an optional status message
            {
                ++fieldIndex;
                status = subString[fieldIndex++];
            }
            else if (resultsDP != null)
            {
                // The results datapoint is refreshed only here, so its value is current when the
                // text is built.
                if (statusIndex == 94)
                {
                    resultsDP.UpdateAttributes(DatapointAttributes.AllData);
                    status = "Test Failed : " + resultsDP.Value;
                }
                else
                    status = "Test failed.";
            }
            else
            {
                status = "Test failed.";
            }

            view.Invoke(new Action(() =>
                            {
                                view.TestStatus = status;
                                // A status index of 14 only updates the text and leaves the Start
                                // button as it is.
                                if (statusIndex != 14)
                                {
                                    view.StartButtonEnabled = true;
                                    if (view.StartButtonText != "Start") view.StartButtonText = "Start";
                                }
                            }));
        }

        /// <summary>
        /// Reads caption, message, button code and icon from indexes 2 to 5, so it needs at least
        /// six fields; an empty message gets the fixed ignition text.
        /// </summary>
        private void HandleSendMessageError(string[] subString, ref int fieldIndex)
        {
            fieldIndex = 2;

            string caption = subString[fieldIndex++];
            string sTemp = subString[fieldIndex++];
            if (string.IsNullOrEmpty(sTemp))
                sTemp = "An unknown error has occurred. Please cycle the ignition off for 30 seconds and then back on. Then restart the test.";

            int buttons = int.Parse(subString[fieldIndex++]);
            // An empty icon field falls back to 16.
            int icon = string.IsNullOrEmpty(subString[fieldIndex]) ? 16 : int.Parse(subString[fieldIndex]);

            string displayMessage = string.Format("{0} : {1}", caption, sTemp);
            view.Invoke(new Action(() =>
                            {
                                view.ShowMessage(displayMessage, buttons, icon);
                                view.TestStatus = string.Empty;
                                view.StartButtonEnabled = true;
                            }));
        }

        private void HandleAbortButtonClick()
        {
            // The Start button stays disabled until a later success, failure or error message
            // enables it again.
            module.SetAbortFlag(true);
            view.Invoke(new Action(() =>
                            {
                                view.StartButtonText = "Start";
                                view.StartButtonEnabled = false;
                            }));
        }

        public void ParseMessage(string message)
        {
            // Trailing § characters are removed before splitting, so a final delimiter does not
            // produce an empty last field.
            message = message.TrimEnd(new char[] { '§' });

            if (string.IsNullOrEmpty(message)) return;

            string[] subString = XvdsClient.SplitXvdsMessage(message);

            if (subString.Length == 0 || string.IsNullOrEmpty(subString[0])) return;

            // Each handler advances fieldIndex by ref, and the loop's own increment then moves to
            // the next command. Empty fields are skipped, so stray delimiters are not parsed as
            // commands.
            for (int fieldIndex = 0; fieldIndex < subString.Length; ++fieldIndex)
            {
                if (string.IsNullOrEmpty(subString[fieldIndex]))
                    continue;

                int command = int.Parse(subString[fieldIndex++]);

                switch (command)
                {
                    case (int)TestCommand.PDU_START_TEST:
                        HandleStartTestMessage(subString, ref fieldIndex);
                        break;

                    case (int)TestCommand.TEST_UPDATE_SUCCESS:
                        HandleUpdateSuccess(subString, ref fieldIndex);
                        break;

                    case (int)TestCommand.TEST_UPDATE_FAILURE:
                        HandleUpdateFailure(subString, ref fieldIndex);
                        break;

                    case (int)TestCommand.XVDS_SEND_ERROR:
                        HandleSendMessageError(subString, ref fieldIndex);
                        break;

                    case (int)TestCommand.PDU_END_TEST:
                    default:
                        // The end-test command and any unknown command pass the remaining fields
                        // to the view, which returns how many it used. For example, with five
                        // fields and the command at 0, data holds fields 1 to 4; a return of 4
                        // sets fieldIndex to 5 and ends the loop. The "0" reply is sent only when
                        // fields follow the command.
                        if (fieldIndex < subString.Length)
                        {
                            string[] data = new string[subString.Length - fieldIndex];
                            Array.Copy(subString, fieldIndex, data, 0, subString.Length - fieldIndex);
                            int dataSize = 0;
                            RootWorkItem.Invoke(new Action(() => dataSize = view.ProcessWorkItem((short)command, data)));
                            fieldIndex += dataSize;
                            module.SendMessageResponse(0, "0");
                        }
                        break;
                }
            }
        }

        public void Dispose()
        {
            DetachEventHandlers();

            if (subscribedDps != null && subscribedDps.Count > 0)
            {
                module.UnsubscribeDatapoints(subscribedDps);
                subscribedDps.Clear();
                // Setting the list to null here is what the null check in the unsubscribe handler
                // guards against.
                subscribedDps = null;
            }

            // Checked after the list above is released, so this broader unsubscribe runs only if
            // the module still reports subscriptions.
            if (module.SubscribedDatapoints.Length > 0)
            {
                module.UnsubscribeDatapoints();
            }

            // Closing the view comes last, after the view's handlers were removed in
            // DetachEventHandlers.
            RootWorkItem.Invoke(new Action(() => Utility.CloseView(view)));
        }
    }
}
