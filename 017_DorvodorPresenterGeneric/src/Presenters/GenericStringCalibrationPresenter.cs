/*
 * Runs a string calibration test screen by exchanging '§'-separated command messages with a module
 * and showing the results in a view. Start and quit clicks in the view send commands through
 * module.SendMessageResponse. The module's replies come back through ParseMessage, which
 * dispatches on a numeric command id. A start response creates the test datapoint, sets up the
 * view, shows and subscribes the associated datapoints, and hooks DatapointReceived so later value
 * changes reach the view. Every view access goes through RootWorkItem.Invoke, and Dispose undoes
 * the event wiring and subscriptions before closing the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dorvodor.IQ.Xvds;
using Dorvodor.Presenter.Generic.Views;
using Dorvodor.IQ.PluginSupport;
using Dorvodor.Presenter.Plugin.Base;
using OpenNETCF.IoC;
using Dorvodor.Presenter.Plugin.Base.Views;
using Dorvodor.Presenter.Plugin.Base.Model;
using Dorvodor.Presenter.Generic.Properties;

namespace Dorvodor.Presenter.Generic.Presenters
{
    public class GenericStringCalibrationPresenter : IGenericPresenter, IDisposable
    {
        private Module module;
        /// <summary>
        /// The datapoint under test. It stays null until a start response names its id in
        /// HandleStartSpecialTestMessage.
        /// </summary>
        private Datapoint datapoint;
        /// <summary>
        /// The view's events are attached in the constructor and detached in DetachEventHandlers.
        /// </summary>
        private IGenericStringCalibrationView view;
        /// <summary>
        /// Holds whatever the view last returned for subscription, including datapoints the module
        /// already had. UnsubscribeAssosicatedDPs and Dispose pass this whole list to
        /// UnsubscribeDatapoints.
        /// </summary>
        private IList<Datapoint> subscribedDps = new List<Datapoint>();
        /// <summary>
        /// Taken from the start response and passed to the info screen model.
        /// </summary>
        public int testID;
        string infoText = string.Empty;

        /// <summary>
        /// The list passed in by the caller. GetAssociatedParameters refreshes it and shows it in
        /// the view.
        /// </summary>
        private List<Datapoint> associatedDatapoints = new List<Datapoint>();

        public GenericStringCalibrationPresenter(Module module, IGenericStringCalibrationView view, string infoText, List<Datapoint> datapoints)
        {
            this.module = module;
            this.view = view;
            this.infoText = infoText;
            // The info button is shown only when there is info text to display.
            view.InfoButtonVisible = !string.IsNullOrEmpty(infoText);
            associatedDatapoints = datapoints;

            this.view.NewValue += StartTestBtnClicked;
            this.view.QuitTestButtonClicked += QuitTestBtnClicked;
            this.view.SubscribeAssociatedDataPoints += SubscribeAssociatedDPs;
            this.view.UnsubscribeAssociatedDatapoints += UnsubscribeAssosicatedDPs;
            this.view.ShowInfoText += ShowInfoText;

            this.view.StartButtonText = Resources.Update;
            this.view.QuitButtonText = Resources.Close;
        }
        
        private void HandleStartSpecialTestMessage(string[] subString, ref int index)
        {
            // Each ++index moves to the next field before it is read. The field just after the
            // command id is therefore never read. Example: for fields [cmd, x, 100, 3, 7, 20], the
            // id is 100, noOfParams is 3, testID is 7 and charLimit is 20, and index ends on the
            // last field read.
            uint id = uint.Parse(subString[++index]);
            datapoint = module.CreateDatapoint(id);
            datapoint.UpdateDescriptions();
            datapoint.UpdateAttributes(DatapointAttributes.Description);

            RootWorkItem.Invoke(() =>
            {
                view.TestName = datapoint.LongDescription;
                view.UpdateCurrentValue(datapoint);
            });

            int noOfParams = int.Parse(subString[++index]);
            testID = int.Parse(subString[++index]);
            int charLimit = int.Parse(subString[++index]);

            // The count comes from the constructor's datapoint list, not from noOfParams. So
            // subscription happens whenever that list is non-empty.
            if (GetAssociatedParameters(noOfParams) > 0)
            {
                SubscribeAssociatedDPs(null, null);
            }
            RootWorkItem.Invoke(() =>
            {
                view.SetCharacterLimit = charLimit;
                view.StatusRowVisible = false;
                view.ProcessLineControls();
            });

            // The handler is removed before it is added so that a repeated start response does not
            // attach it twice and deliver each value twice.
            module.DatapointReceived -= module_DatapointReceived;
            module.DatapointReceived += module_DatapointReceived;
        }

        private void HandleUpdateButtonClick(Object sender, GenericEventArgs<string> e)
        {
            RootWorkItem.Invoke(() =>
            {
                view.TestStatus = string.Empty;
            });
            string strMessage = e.Value;

            // The {0:d} format writes the enum's numeric value, followed by the view's entered
            // string. Each field ends with '§', the same separator ParseMessage splits on.
            string response = string.Format("{0:d}§{1}§", TestCommand.StartSpecialTest, strMessage);
            module.SendMessageResponse(0, response);
        }

        /// <summary>
        /// Removes the module handler directly and the view handlers through RootWorkItem.Invoke,
        /// matching how every other view access is made here.
        /// </summary>
        private void DetachEventHandlers()
        {
            module.DatapointReceived -= module_DatapointReceived;
            RootWorkItem.Invoke(() =>
            {
                view.NewValue -= StartTestBtnClicked;
                view.QuitTestButtonClicked -= QuitTestBtnClicked;
                view.SubscribeAssociatedDataPoints -= SubscribeAssociatedDPs;
                view.UnsubscribeAssociatedDatapoints -= UnsubscribeAssosicatedDPs;
                view.ShowInfoText -= ShowInfoText;
            });
        }

        private void ShowInfoText(object sender, EventArgs e)
        {
            // datapoint is only set once a start response has arrived, so the test name is left
            // empty until then.
            InfoTextModel model = new InfoTextModel() { Html = infoText, TestId = this.testID,TestName = datapoint != null ? datapoint.LongDescription : string.Empty };
            ApplicationController.NavigateTo("view:infoscreenview", model);
        }

        private void StartTestBtnClicked(Object sender, GenericEventArgs<string> e)
        {
            HandleUpdateButtonClick(sender, e);
        }


        private void QuitTestBtnClicked(Object sender, EventArgs e)
        {
            // Sends only the end command with a trailing separator. The parser's completion branch
            // reuses this to close the test.
            string response = string.Format("{0:d}§", TestCommand.EndSpecialTest);
            module.SendMessageResponse(0, response);
        }

        private void module_DatapointReceived(object sender, DatapointReceivedEventArgs e)
        {
            // Every incoming datapoint is refreshed first. After that, the test datapoint goes to
            // the current-value display and any other datapoint goes to the associated values
            // list.
            e.Datapoint.UpdateAttributes(DatapointAttributes.DescriptionAndValue);

            if (datapoint != null && e.Datapoint.Id == datapoint.Id)
            {
                RootWorkItem.Invoke(() => view.UpdateCurrentValue(e.Datapoint) );
                return;
            }

            RootWorkItem.Invoke(() => view.UpdateDatapointValues(e.Datapoint));
        }

        private void SubscribeAssociatedDPs(object sender, EventArgs e)
        {
            // A null list appears only after Dispose. The list is then replaced anyway by the
            // view's answer below.
            if (subscribedDps == null)
            {
                subscribedDps = new List<Datapoint>();
            }

            RootWorkItem.Invoke(() =>
            {
                subscribedDps = view.GetDatapointsToSubscribe();
            });

            if (subscribedDps.Count > 0)
            {
                List<Datapoint> datapointsToSubscribe = new List<Datapoint>();
                foreach (Datapoint dp in subscribedDps)
                {
                    // Only datapoints the module is not yet subscribed to are refreshed, shown and
                    // subscribed. Ones it already has stay in subscribedDps without a new
                    // subscription.
                    if (!module.SubscribedDatapoints.Contains(dp))
                    {
                        datapointsToSubscribe.Add(dp);

                        dp.UpdateAttributes(DatapointAttributes.DescriptionAndValue);
                        RootWorkItem.Invoke(() => view.UpdateDatapointValues(dp));
                    }
                }
                module.SubscribeDatapoints(datapointsToSubscribe);
            }
        }

        private void UnsubscribeAssosicatedDPs(object sender, EventArgs e)
        {
            // Unsubscribes everything the last SubscribeAssociatedDPs call collected and empties
            // the list, so a second call does nothing.
            if (subscribedDps != null && subscribedDps.Count > 0)
            {
                module.UnsubscribeDatapoints(subscribedDps);
                subscribedDps.Clear();
            }
        }

        /// <summary>
        /// Refreshes descriptions and values for each constructor-supplied datapoint, hands each
        /// one to view.ShowParameters, and returns how many there were. The argument does not
        /// affect the result.
        /// </summary>
        public int GetAssociatedParameters(int associatedCatId)
        {
            IList<Datapoint> assoDatapoints = new List<Datapoint>();

            if (associatedDatapoints.Count > 0)
            {
                foreach (Datapoint dp in associatedDatapoints)
                {
                    dp.UpdateDescriptions();
                    dp.UpdateAttributes(DatapointAttributes.DescriptionAndValue);
                    assoDatapoints.Add(dp);
                }
            }

            if (assoDatapoints.Count > 0)
            {
                foreach (Datapoint dp in assoDatapoints)
                {
                    dp.UpdateDescriptions();
                    dp.UpdateAttributes(DatapointAttributes.DescriptionAndValue);
                    RootWorkItem.Invoke(() => view.ShowParameters(dp));
                }
            }
            return assoDatapoints.Count;
        }

        public void ParseMessage(string message)
        {
            Int16 testCommandId = 0;
            // Trailing separators are trimmed so that no empty field comes last. Example: "1§2§"
            // becomes "1§2" and splits into ["1", "2"]. Empty fields in the middle are skipped by
            // the loop.
            message = message.TrimEnd(new char[] { '§' });

            string[] subString = message.Split(new char[] { '§' });
            for (int fieldIndex = 0; fieldIndex < subString.Length; fieldIndex++)
            {
                if (!string.IsNullOrEmpty(subString[fieldIndex]))
                {
                    // The post-increment leaves fieldIndex just past the command id. With no
                    // matching case, the loop's own increment then also skips the following field.
                    testCommandId = Int16.Parse(subString[fieldIndex++]);

                    switch (testCommandId)
                    {
                        case (short)TestCommandResponse.StartSpecialTestResponse:
                            HandleStartSpecialTestMessage(subString, ref fieldIndex);
                            break;
                        case (short)TestCommandResponse.SpecialTestComplete:
                            RootWorkItem.Invoke(() =>
                            {
                                view.TestStatus = "Test completed.";
                                view.HideBusyMessage();
                            });
                           
                            // Refreshes the test datapoint so the view shows its final value
                            // before the end command is sent back.
                            datapoint.UpdateAttributes(DatapointAttributes.DescriptionAndValue);
                            RootWorkItem.Invoke(() => view.UpdateCurrentValue(datapoint));
                            QuitTestBtnClicked(null, null);
                            // This increment plus the loop's own one step past the two fields
                            // after the completion id.
                            fieldIndex++;
                            break;
                        case (short)TestCommandResponse.SpecialTestFailed:
                            RootWorkItem.Invoke(() =>
                            {
                                view.TestStatus = "Test failed.";
                                view.HideBusyMessage();
                                view.StartButtonEnabled = true;
                                view.QuitButtonEnabled = true;
                                view.NewValueStatus = true;
                                // The fields after a failure id are read as the error message,
                                // then the message type, then one more integer that is parsed and
                                // discarded.
                                string errMessage = subString[fieldIndex++];
                                int type = Convert.ToInt32(subString[fieldIndex++]);
                                Convert.ToInt32(subString[fieldIndex++]);
                                view.ShowMessage(errMessage, "Parameter Details", type, 64);
                            });
                            fieldIndex++;
                            break;
                    }
                }
            }
        }

        public void Dispose()
        {
            // Event handlers are detached first, so no datapoint or view callback can reach the
            // presenter while its subscriptions are being released.
            DetachEventHandlers();

            if (subscribedDps != null && subscribedDps.Count > 0)
            {
                module.UnsubscribeDatapoints(subscribedDps);
                subscribedDps.Clear();
                // Setting the list to null marks the presenter as disposed. A later
                // SubscribeAssociatedDPs call would create a new list.
                subscribedDps = null;
            }
            RootWorkItem.Invoke(() => Utility.CloseView(view));
        }
    }
}
