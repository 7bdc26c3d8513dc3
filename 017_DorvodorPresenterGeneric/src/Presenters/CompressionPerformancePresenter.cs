using System;
using System.Collections.Generic;
using System.Linq;
using OpenNETCF.IoC;
using Dorvodor.IQ.PluginSupport;
using Dorvodor.IQ.Xvds;
using Dorvodor.Presenter.Generic.Properties;
using Dorvodor.Presenter.Generic.Views;
using Dorvodor.Presenter.Plugin.Base.Model;
using Dorvodor.Presenter.Plugin.Base.Presenters;
using Dorvodor.Presenter.Plugin.Base.Services;
using Dorvodor.IQ.Common;
using Dorvodor.Presenter.Plugin.Base;

namespace Dorvodor.Presenter.Generic.Presenters
{
    /// <summary>
    /// This is the presenter for the compression/performance test. It shows the remaining test time 
    /// and the compression and performance results reported by the module.
    /// </summary>
    public class CompressionPerformancePresenter : IGenericPresenter
    {
        #region Fields

        /// <summary>
        /// Tick interval in milliseconds. Each tick takes one second off the countdown.
        /// </summary>
        private const long timerPeriod = 1000L;

        private IList<Datapoint> associatedDps = new List<Datapoint>();
        /// <summary>
        /// Length of the countdown in seconds, as given by the stage 1 message.
        /// </summary>
        private int timerTotalSecond;
        private int timerRemainingSecond;

        // IQ module to which this presenter belongs
        private Module module;

        // The datapoint that was selected to run this test
        private Datapoint testDatapoint;

        // The view for the  Compression/Performance Presenter
        private ICompressionPerformanceView view;

        // Timer to keep track of the test run remaining time
        private System.Threading.Timer timer;

        // An Info Text for presentation
        private string infoText;

        // The test ID received when the test starts
        private int testId; 

        /// <summary>
        /// Set by the Stop button. The next 211 message answers 215 instead of an empty
        /// acknowledgement.
        /// </summary>
        private bool stopButtonClicked;
        #endregion

        #region Ctor

        /// <summary>
        /// Creates an instance of the CompressionPerformancePresenter to manage compression and performance 
        /// tests.
        /// </summary>
        /// <param name="module">The IQ Module to which this presenter belongs.</param>
        /// <param name="view">The Compression/Performance View for the presenter.</param>
        /// <param name="infoText">Html info text.</param>
        /// <param name="datapoints">A list of associated datapoints.</param>
        public CompressionPerformancePresenter(Module module, ICompressionPerformanceView view, 
            string infoText, List<Datapoint> datapoints)
        {
            this.module = module;
            this.view = view;

            // Hide info button if there is no info text
            this.infoText = infoText;
            this.view.InfoButtonVisible = !string.IsNullOrEmpty(this.infoText);

            // Save associated datapoints
            this.associatedDps = datapoints;

            // Initialize events for the view
            this.view.StartTestButtonClicked += new EventHandler(view_StartTestButtonClicked);
            this.view.QuitTestButtonClicked += new EventHandler(view_QuitTestButtonClicked);
            this.view.ShowInfoText += new EventHandler(view_ShowInfoText);
            // Navigating back counts as a quit and sends an abort. The CancelEventArgs is left
            // unchanged.
            this.view.NavigateBack += new System.ComponentModel.CancelEventHandler(view_NavigateBack);

            // Initialize class state variables
            stopButtonClicked = false;
        }

        #endregion

        #region View methods

        /// <summary>
        /// Handling when the navigate back button is clicked.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event arguments.</param>
        private void view_NavigateBack(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.view_QuitTestButtonClicked(sender, e);
        }

        /// <summary>
        /// Handling when the info text button is clicked.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event arguments.</param>
        private void view_ShowInfoText(object sender, EventArgs e)
        {
            // testDatapoint is only set by a 201 message. Before that, the test name is left empty.
            var model = new InfoTextModel { Html = this.infoText, TestId = 0, 
                TestName = testDatapoint != null ? testDatapoint.LongDescription : string.Empty };

            ApplicationController.NavigateTo("view:infoscreenview", model);
        }

        /// <summary>
        /// Handling when the Quit Test button is clicked.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event arguments.</param>
        private void view_QuitTestButtonClicked(object sender, EventArgs e)
        {
            // Create and send the response message
            string message = string.Format("{0:d}§", TestCommand.AbortTest);

            module.SendMessageResponse(0, message);
        }

        /// <summary>
        /// Handling when the Start/Stop Test button is clicked.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event arguments.</param>
        private void view_StartTestButtonClicked(object sender, EventArgs e)
        {
            // Check to see if the Start button was clicked
            if (view.StartButtonText.Equals(Resources.StartButton))
            {
                stopButtonClicked = false;

                // Results and countdown are cleared and both buttons disabled before the request
                // goes out. The buttons come back through the 208 stage and 206/217 handlers.
                view.SetResults(null, null);
                view.TimeRemaining = string.Empty;

                view.StartButtonEnabled = false;
                view.QuitButtonEnabled = false;

                // The precondition screen and service are removed before the test runs, so only
                // this presenter stays in control.
                StopPreconditionService();

                // Create and send the response message
                string message = string.Format("{0:d}§", TestCommand.ConnectResponse);

                module.SendMessageResponse(0, message);
            }
            // Must be the stop button that's stopping
            else
            {
                stopButtonClicked = true;
            }
        }

        /// <summary>
        /// Stops the Precondition service.
        /// </summary>
        private void StopPreconditionService()
        {
            // Remove existing precondition view if it already exists
            ConditionViewPresenter viewPresenter = RootWorkItem.Items.Get<ConditionViewPresenter>
                ("presenter:conditionview");
            if (viewPresenter != null)
            {
                RootWorkItem.Items.Remove(viewPresenter);
                viewPresenter.Dispose();
            }

            // Only one remaining service for preconditions should exist,
            // so remove and close that one, too
            PreconditionService preconditionService =
                RootWorkItem.Services.Get<PreconditionService>();
            if (preconditionService != null)
                RootWorkItem.Services.Remove(preconditionService);
        }

        #endregion

        #region IGenericPresenter Methods

        /// <summary>
        /// Parses a given message and determines what tokens need to be processed.
        /// </summary>
        /// <param name="message">The full message to be parsed.</param>
        public void ParseMessage(string message)
        {
            // Trim the end
            message = message.TrimEnd('§');

            // Reference the message fields in a string array
            string[] fields = XvdsClient.SplitXvdsMessage(message);

            int fieldIndex = 0;

            // Handle each message field until the end
            while (fieldIndex < fields.Length)
            {
                // Check for a proper command
                int command = 0;
                // One message can carry several commands in sequence. Each handler moves
                // fieldIndex past its own fields. A field that does not parse as a command is
                // skipped, and an unknown command is passed over.
                if (ParseHelper.TryParse(fields[fieldIndex++], out command))
                {
                    // Handle the message based on the command type
                    switch (command)
                    {
                        // When a test begins
                        case (int)TestCommand.StartTest:

                            HandleStartTest(fields, ref fieldIndex);

                            break;

                        // When a label should be set
                        case 103:

                            HandleLabelSetExtendedCommand(fields, ref fieldIndex);

                            break;

                        case (int)TestCommand.SetLabel:

                            HandleLabelSet(fields, ref fieldIndex);

                            break;

                        // When the update was successful
                        case (int)TestCommand.UpdateSuccess:

                            HandleUpdateSuccess(fields, ref fieldIndex);

                            break;

                        // When the update was not successful
                        case (int)TestCommand.UpdateFailure:

                            HandleUpdateFailure(fields, ref fieldIndex);

                            break;

                        // When results should be saved
                        case (int)TestCommand.SaveResult:

                            HandleSaveResult(fields, ref fieldIndex);

                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Handle an update failure.
        /// </summary>
        /// <param name="fields">A string array of message fields.</param>
        /// <param name="fieldIndex">The index for the next expected field in the string array.</param>
        private void HandleUpdateFailure(string[] fields, ref int fieldIndex)
        {
            string testFailedMessage = "Test failed.";
            // The module's text is used if a field is present. Otherwise the
            // default text stays and the index is not moved.
            if (fieldIndex < fields.Length)
            {
                testFailedMessage = fields[fieldIndex++];
            }

            RootWorkItem.Invoke((() =>
            {
                view.ProgressText = testFailedMessage;
                view.QuitButtonEnabled = true;
            }));
        }

        /// <summary>
        /// Handle a save result.
        /// </summary>
        /// <param name="substring">A string array of message fields.</param>
        /// <param name="index">The index for the next expected field in the string array.</param>
        private void HandleSaveResult(string[] substring, ref int index)
        {
            RetrieveResult(substring, ref index);

            if (this.stopButtonClicked == true)
            {
                // 215 tells the module to stop. An empty reply just acknowledges the result so the
                // test continues.
                module.SendMessageResponse(0, string.Format("{0:d}", 215));
            }
            else
            {
                module.SendMessageResponse(0, string.Empty);
            }
        }

        /// <summary>
        /// Handles setting a XvdsMessage with an extended Label Set command.
        /// </summary>
        /// <param name="fields">A string array of message fields.</param>
        /// <param name="fieldIndex">The index for the next expected field in the string array.</param>
        private void HandleLabelSetExtendedCommand(string[] fields, ref int fieldIndex)
        {
            List<string> headers = fields[fieldIndex++].Split(';').ToList();

            RootWorkItem.Invoke((() =>
            {
                view.SetHeaders(headers);
            }));

            module.SendMessageResponse(0, string.Empty);
        }

        /// <summary>
        /// Handles setting a XvdsMessage with a Label Set command.
        /// </summary>
        /// <param name="fields">A string array of message fields.</param>
        /// <param name="fieldIndex">The index for the next expected field in the string array.</param>
        private void HandleLabelSet(string[] fields, ref int fieldIndex)
        {
            int stage;

            // Get and set the Progress
            {
                var newProgressText = fields[fieldIndex++];
                // The text is copied into a local so the UI-thread action does not read fields
                // later.
                RootWorkItem.Invoke(() => { view.ProgressText = newProgressText; });
            }

            // Stage 0 only acknowledges, 1 starts the countdown, and 2 stops it. Any other stage
            // gets no reply.
            stage = int.Parse(fields[fieldIndex++]);

            switch (stage)
            {
                // Start
                case 0:

                    module.SendMessageResponse(0, string.Empty);

                    break;

                // Prepare
                case 1:

                    // For example, a value of 30 shows "30" at once, then counts down once per
                    // second through the OnTick handler.
                    this.timerTotalSecond = int.Parse(fields[fieldIndex++]);
                    timerRemainingSecond = this.timerTotalSecond;

                    Action startTestTimer = () =>
                        {
                            view.TestAcceptingInput = true;

                            view.TimeRemaining = GetTimerInformation();

                            view.StartButtonText = Resources.StopButton;

                            view.StartButtonEnabled = true;
                            view.QuitButtonEnabled = false;
                        };

                    RootWorkItem.Invoke((startTestTimer));

                    // This callback runs on a thread-pool thread, so OnTick sends its view update
                    // through RootWorkItem.Invoke. A second stage 1 disposes the earlier timer
                    // before it replaces the field.
                    if (timer != null)
                    {
                        timer.Dispose();
                    }

                    timer = new System.Threading.Timer(OnTick, this, timerPeriod, timerPeriod);

                    module.SendMessageResponse(0, string.Empty);

                    break;

                // Collect
                case 2:

                    // Stage 2 sends no acknowledgement. The timer is stopped before the button
                    // goes back to Start.
                    if (timer != null)
                    {
                        timer.Dispose();
                        timer = null;
                    }

                    Action collect = () =>
                        {
                            view.TestAcceptingInput = true;

                            view.StartButtonText = Resources.StartButton;

                            view.StartButtonEnabled = true;
                            view.QuitButtonEnabled = true;
                        };

                    RootWorkItem.Invoke((collect));

                    break;
            }
        }

        /// <summary>
        /// Handles setting a XvdsMessage given an Update Success command.
        /// </summary>
        /// <param name="fields">A string array of message fields.</param>
        /// <param name="i">The index for the next expected field in the string array.</param>
        private void HandleUpdateSuccess(string[] fields, ref int i)
        {
            RootWorkItem.Invoke((() =>
                {
                    view.QuitButtonEnabled = true;
                }));

            RetrieveResult(fields, ref i);
        }

        /// <summary>
        /// Retrieve the result for a Compression/Performance test.
        /// </summary>
        /// <param name="fields">An array of string containing the message fields.</param>
        /// <param name="i">The index for the next expected field in the string array.</param>
        private void RetrieveResult(string[] fields, ref int i)
        {
            // This is the required field
            List<string> compressionTest = fields[i++].Split(';').ToList();

            // This field is optional
            List<string> performanceTest = null;
            if (i < fields.Length && !string.IsNullOrEmpty(fields[i]))
            {
                performanceTest = fields[i++].Split(';').ToList();

                // A field with no ';' counts as no performance result, and the view gets null.
                if (performanceTest.Count <= 1)
                {
                    performanceTest = null;
                }
            }

            RootWorkItem.Invoke((() =>
                {
                    view.SetResults(compressionTest, performanceTest);
                }));
        }

        /// <summary>
        /// Handles setting a XvdsMessage upon a test begining.
        /// </summary>
        /// <param name="fields">A string array of message fields.</param>
        /// <param name="i">The index for the next expected field in the string array.</param>
        private void HandleStartTest(string[] fields, ref int i)
        {
            // Positions 1 and 3 are skipped. The IQ id sits at position 2 and the test id at
            // position 4, with the command at position 0 already read.
            i++;
            uint iqId = uint.Parse(fields[i++]);
            testDatapoint = module.CreateDatapoint(iqId);
            testDatapoint.UpdateDescriptions();

            RootWorkItem.Invoke((() =>
                {
                    view.TestName = testDatapoint.LongDescription;
                    view.ProgressText = "Press Start to begin.";
                }));

            i++;
            testId = int.Parse(fields[i++]);
        }

        /// <summary>
        /// Handles presenting the remaining time for the test.
        /// </summary>
        /// <returns>A string containing the amount of time remaining in the text.</returns>
        private string GetTimerInformation()
        {
            // The countdown keeps decrementing after it reaches zero until stage 2 stops the
            // timer. This clamps what is shown to 0.
            if (this.timerRemainingSecond > 0)
            {
                return string.Format("{0}: {1} {2}", Resources.TimeRemaining, this.timerRemainingSecond,
                    Resources.Seconds);
            }

            return string.Format("{0}: 0 {1}", Resources.TimeRemaining, Resources.Seconds);
        }

        /// <summary>
        /// Updates the view with the current time.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        private void OnTick(object sender)
        {
            // This is not synchronized with the UI thread. It is only written here and at stage 1.
            timerRemainingSecond--;
            
            Action updateTimer = () =>
            {
                view.TimeRemaining = GetTimerInformation();
            };

            RootWorkItem.Invoke(updateTimer);
        }

        /// <summary>
        /// Returns the Iq Id for the first parameter. Only one parameter at a time is supported.
        /// </summary>
        /// <param name="associatedCatId">The Id of the category.</param>
        /// <returns>Iq Id of the datapoint or 0 if none is present.</returns>
        public int GetAssociatedParameters(int associatedCatId)
        {
            return 0;
        }

        #endregion IGenericPresenter Methods

        #region IDisposable Members

        /// <summary>
        /// Disposes of the view assigned to this presenter.
        /// </summary>
        public void Dispose()
        {
            if (timer != null)
            {
                timer.Dispose();
                timer = null;
            }

            this.view.StartTestButtonClicked -= view_StartTestButtonClicked;
            this.view.QuitTestButtonClicked -= view_QuitTestButtonClicked;
            this.view.ShowInfoText -= view_ShowInfoText;
            this.view.NavigateBack -= view_NavigateBack;

            RootWorkItem.Invoke((() =>
                {
                    Utility.CloseView(view);
                }));
        }

        #endregion
    }
}
