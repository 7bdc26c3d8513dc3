/*
 * Drives a cylinder test screen by reacting to '§'-separated messages from the module and to view
 * button events, for several cylinder test types. A start message fixes the test type and the
 * cylinder datapoints. Each later completion message either starts a worker thread or changes the
 * buttons. One worker thread counts down while the engine cranks; another keeps refreshing the
 * chart. Both worker threads share one stop event, which they also use to pace their loops, and UI
 * updates go back through RootWorkItem. Quitting, failure and Dispose set that event and join the
 * thread before sending further commands or releasing resources.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.PluginSupport;
using Dorvodor.IQ.Xvds;
using Dorvodor.Presenter.Generic.Model;
using Dorvodor.Presenter.Generic.Views;
using Dorvodor.Presenter.Plugin.Base;
using Dorvodor.Presenter.Plugin.Base.Model;
using Dorvodor.Presenter.Plugin.Base.Views;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Presenter.Generic.Presenters
{
    /// <summary>
    /// Owns one view and one module for the life of the screen. It keeps at most one worker thread
    /// at a time in compressionTestThread, so any earlier thread is stopped and joined before a new
    /// one replaces it.
    /// </summary>
    public class RelativeCompressionPresenter : IGenericPresenter, IDisposable
    {
        #region Member Variables
        /// <summary>
        /// Sent as the command code when the reset button is clicked.
        /// </summary>
        private const int command_reset_values = 250;
        /// <summary>
        /// Zero-based index of the cylinder selected for cut-out, or -1 when none is selected.
        /// </summary>
        private int cylinderToCut = -1;
        /// <summary>
        /// Becomes true on the first completion for the contribution and balancing types; the view
        /// handlers read it to decide whether the cylinder buttons take part.
        /// </summary>
        private bool contributionTestStarted;
        private Module Module;
        private Datapoint Datapoint;
        private bool engineCranking;
        private string infoText;
        /// <summary>
        /// Volatile because the worker threads read it while the message thread sets it.
        /// </summary>
        private volatile CompressionTestType testType;
        private volatile List<Datapoint> cylinderDatapoints;
        private volatile Datapoint engineRpmDatapoint;
        private Datapoint injectorStatusDatapoint;
        private Thread compressionTestThread;
        /// <summary>
        /// Manual-reset, so one Set releases a thread's WaitOne and leaves the event signalled
        /// until a Reset. The countdown and chart loops also use its timed wait as their sleep
        /// between steps.
        /// </summary>
        private ManualResetEvent stopSignal;
        /// <summary>
        /// True from the start of the countdown thread until it returns, including while it waits
        /// for results after reaching zero.
        /// </summary>
        private bool compressionThreadRunning;
        private IRelativeCompressionView view;
        /// <summary>
        /// Set by the reset button so that the next completion message is treated as the reset
        /// acknowledgement and not as a test step.
        /// </summary>
        private bool resetButtonClicked;

        #endregion
        #region Constructors
        /// <summary>
        /// Only wires up the view. Module datapoint events are attached later, when the start
        /// message arrives.
        /// </summary>
        public RelativeCompressionPresenter(Module module, IRelativeCompressionView view, string infoTextHTML)
        {
            this.Module = module;
            this.view = view;

            // Starts as true, so cranking counts as active until an RPM datapoint has been read.
            engineCranking = true;
            cylinderDatapoints = new List<Datapoint>();
            stopSignal = new ManualResetEvent(false);
            infoText = infoTextHTML;
            // The info button is shown only when there is HTML to display.
            this.view.InfoButtonVisible = !String.IsNullOrEmpty(infoText);

            // Subscribe to events
            this.view.StartTestButtonClicked += view_StartTestBtnClicked;
            this.view.QuitTestButtonClicked += view_QuitTestBtnClicked;
            this.view.ResetButtonClicked += view_ResetValuesBtnClicked;
            this.view.ShowInfoText += view_InfoButtonClicked;
            this.view.ShowAssociatedParameters += view_ShowAssociatedParameters;

            this.view.GraphVisible = false;
        }
        #endregion
        #region Private Module event handlers

        /// <summary>
        /// Acts only for the contribution type that tracks injector status, and only after that
        /// test has started. It runs on whichever thread raises the module event and marshals to
        /// the UI.
        /// </summary>
        private void Module_DatapointReceived(object sender, DatapointReceivedEventArgs e)
        {
            if (testType == CompressionTestType.PaccarCylinderContribution &&
                injectorStatusDatapoint != null && e.Datapoint.Id == injectorStatusDatapoint.Id &&
                contributionTestStarted)
            {
                RootWorkItem.Invoke(new Action(() =>
                {
                    view.ProgressLabelText = "Test Status:" + e.Datapoint.ValueWithUnit;
                    // Highlights the selected cylinder only while the status reads one of these
                    // two exact texts. Any other status clears the highlight with -1.
                    if (e.Datapoint.ValueWithUnit == "Injector is shut off for the selected cylinder" ||
                        e.Datapoint.ValueWithUnit == "Engine speed is stabilized after injection shut-off")
                    {
                        view.CutCylinder = cylinderToCut;
                        return;
                    }

                    view.CutCylinder = -1;
                }));
            }
        }
        #endregion
        #region View Subscribers

        /// <summary>
        /// The event args carry the chosen cylinder index when they are
        /// GenericEventArgs&lt;int&gt;. Plain args or -1 send a bare start command.
        /// </summary>
        private void view_StartTestBtnClicked(object sender, EventArgs e)
        {
            // Set button status
            view.GraphVisible = true;
            view.StartButtonEnabled = false;
            view.QuitButtonEnabled = false;
            // Clears the stop event left set by the previous countdown, so that a new countdown
            // thread does not exit on its first wait.
            if (testType == CompressionTestType.CylinderCompression)
            {
                stopSignal.Reset();
            }

            // Disable buttons and send command to apparatus
            var data = e as GenericEventArgs<int>;
            if (contributionTestStarted)
            {
                view.CylinderButtonsEnabled = false;
            }

            // Without a cylinder the message is just the start code. With one, for example
            // cylinder 2, the message is "code§2§" and cylinderToCut is kept for the later
            // completion message.
            if (data == null ||
                 data.Value == -1)
            {
                var command = ((int)TestCommand.CompressionStart).ToString("d");
                var message = String.Format("{0}",
                    command);
                Module.SendMessageResponse((short)0, message);
            }
            else
            {
                var command = ((int)TestCommand.CompressionStart).ToString("d");
                cylinderToCut = data.Value;
                var message = String.Format("{0}§{1}§",
                    command,
                    data.Value.ToString("d"));
                Module.SendMessageResponse((short)0, message);
            }
        }

        /// <summary>
        /// The start and quit buttons stay disabled here. A later completion or failure message
        /// turns them back on.
        /// </summary>
        private void view_QuitTestBtnClicked(object sender, EventArgs e)
        {
            // Set button status
            view.StartButtonEnabled = false;
            view.QuitButtonEnabled = false;

            // Send command or thread based on special instance
            if (testType == CompressionTestType.CylinderCompression && compressionThreadRunning)
            {
                // A running countdown is stopped locally and the module is flagged to abort, so no
                // stop command goes out on this path.
                stopSignal.Set();
                compressionTestThread.Join();
                Module.SetAbortFlag(true);
                return;
            }

            if (contributionTestStarted)
            {
                view.CylinderButtonsEnabled = false;
            }
            // Tells the module to stop the test, then ends any chart or countdown thread. Join
            // blocks the calling thread until that thread has seen the stop event.
            var command = ((int)TestCommand.CompressionStop).ToString("d");
            var message = String.Format("{0}§",
                command);
            Module.SendMessageResponse((short)0, message);
            if (compressionTestThread != null)
            {
                stopSignal.Set();
                compressionTestThread.Join();
            }
        }

        /// <summary>
        /// The flag makes ParseMessage skip HandleUpdateSuccess for the acknowledgement that
        /// follows this command.
        /// </summary>
        private void view_ResetValuesBtnClicked(object sender, EventArgs e)
        {
            resetButtonClicked = true;
            var message = String.Format("{0}§",
                command_reset_values.ToString("d"));
            Module.SendMessageResponse((short)0, message);
        }

        private void view_InfoButtonClicked(object sender, EventArgs e)
        {
            var model = new InfoTextModel { Html = infoText, TestName = view.TestName };
            ApplicationController.NavigateTo("view:infoscreenview", model);
        }

        /// <summary>
        /// Passes the live cylinder datapoint list, so the other view sees the same objects.
        /// </summary>
        private void view_ShowAssociatedParameters(object sender, EventArgs e)
        {
            var model = new AssociatedParamModel { Datapoints = cylinderDatapoints, TestName = Datapoint.LongDescription };
            ApplicationController.NavigateTo("view:associatedparameterview", model);
        }

        #endregion

        #region Private helper methods and window procs

        /// <summary>
        /// If no RPM datapoint exists, the previous cranking state is kept.
        /// </summary>
        private void UpdateEngineCrankingStatus()
        {
            if (engineRpmDatapoint != null)
            {
                engineRpmDatapoint.UpdateAttributes(DatapointAttributes.Value | DatapointAttributes.Status);
                // Cranking means a valid reading whose text is not "0". A status change to invalid
                // counts as not cranking.
                engineCranking = engineRpmDatapoint.IsValidValue && engineRpmDatapoint.Value != "0";
            }
        }

        /// <summary>
        /// Runs on the worker thread. The timer goes from 10.0 s down in 0.1 s steps per 100 ms
        /// wait, so it needs 100 consecutive cranking samples to reach zero.
        /// </summary>
        private void Thread_PerformCountdown()
        {
            // Prepare UI for countdown
            RootWorkItem.Invoke(new Action(() => { var dummy = view; }));
            // Set before any UI work, so that completion and quit handling see the countdown as
            // running.
            compressionThreadRunning = true;
            var engineRpmSamples = new List<int>();
            RootWorkItem.BeginInvoke(new Action(() =>
            {
                view.PrintButtonVisible = false;
                view.StartButtonEnabled = false;
                view.QuitButtonEnabled = true;
                view.ProgressLabelText = "Crank the engine until timer reaches zero (0).";
                view.GraphVisible = false;
                view.CountdownLabelVisible = true;
            }));

            // Perform countdown and collect newest data
            double initVal = 10d;
            double engineRpmValue = 0d;
            // Each pass posts the label, refreshes the cranking state and samples the RPM. The
            // loop exits when the timer hits zero or when the stop event is set during the 100 ms
            // wait.
            do
            {
                RootWorkItem.BeginInvoke(new Action(() => view.CountdownLabelText = String.Format("{0:N} sec", initVal)));
                UpdateEngineCrankingStatus();
                // Only samples taken while cranking are averaged into the crank RPM.
                if (engineRpmDatapoint.IsValidValue && engineCranking &&
                    ParseHelper.TryParse(engineRpmDatapoint.Value, out engineRpmValue))
                {
                    engineRpmSamples.Add((int)engineRpmValue);
                }
                // Any pause in cranking puts the timer back to a full 10 seconds.
                if (!engineCranking)
                {
                    initVal = 10d;
                } // restart timer if engine stops cranking
                else
                {
                    // Rounding to one decimal keeps the repeated subtraction landing exactly on
                    // 0.0, which the zero test after the loop relies on. For example,
                    // Math.Round(0.1 - 0.1, 1) gives 0.
                    initVal = Math.Round(initVal - 0.1, 1);
                }
            } while (initVal > 0 && !stopSignal.WaitOne(100, false));

            // Check for test completion
            if (initVal == 0)
            {
                // Here the thread stays alive and counts as running until a result, quit or
                // failure handler sets the stop event.
                if (testType == CompressionTestType.CylinderCompression)
                {
                    RootWorkItem.BeginInvoke(new Action(() =>
                    {
                        view.CountdownLabelText = "0.0 sec";
                        view.ProgressLabelText = "Waiting for Results...";
                        view.QuitButtonEnabled = false;
                    }));
                    // Blocks without a timeout until the stop event is signalled.
                    stopSignal.WaitOne();
                }
                else
                {
                    // For relative compression the results are shown as soon as the countdown
                    // ends, and the start code is sent again afterwards.
                    RootWorkItem.BeginInvoke(new Action(() =>
                    {
                        view.CountdownLabelVisible = false;
                        view.PrintButtonVisible = true;
                        view.ProgressLabelText = "Test completed.";
                        view.GraphVisible = true;
                    }));
                    UpdateChartValues();
                    // The crank RPM label shows the integer average of the sampled values, for
                    // example samples 180, 190 and 200 give "190" followed by the units.
                    if (engineRpmSamples.Any())
                    {
                        RootWorkItem.BeginInvoke(new Action(() => view.CrankRpmLabelText = ((int)engineRpmSamples.Average())
                    + " " + engineRpmDatapoint.Units));
                    }
                    var message = String.Format("{0}",
                        ((int)TestCommand.CompressionStart).ToString("d"));
                    Module.SendMessageResponse((short)0, message);
                }
            }

            // Thread complete
            compressionThreadRunning = false;
        }

        /// <summary>
        /// Field layout from index 2 is the test datapoint id, then the test type. For
        /// non-balancing types this is followed by the ';'-separated cylinder ids, the injector
        /// status id (for the injector-status type only) and the firing order. Balancing reads one
        /// skipped number and then a category id.
        /// </summary>
        private void HandleStartSpecialTestMessage(string[] args)
        {
            // Prepare datapoint parameter and broadcast over UI
            var argIndex = 2;
            // UInt32.Parse throws on a missing or non-numeric field, which stops the handler
            // before the module event is attached.
            var id = UInt32.Parse(args[argIndex++]);
            Datapoint = Module.CreateDatapoint(id);
            Datapoint.UpdateDescriptions();
            RootWorkItem.Invoke(new Action(() => view.TestName = Datapoint.LongDescription));
            // Sets the test type before any later message is handled, because every other handler
            // branches on it.
            testType = (CompressionTestType)UInt32.Parse(args[argIndex++]);
            if (testType != CompressionTestType.CylinderBalancing)
            {
                // Each id must parse, otherwise the handler throws. The ids are added in message
                // order, which becomes the bar order on the chart.
                var idReceived = args[argIndex++];
                var idList = idReceived.Split(';');
                foreach (var id2 in idList)
                {
                    var tempUint = 0u;
                    if (!ParseHelper.TryParse(id2, out tempUint))
                    {
                        throw new ArgumentException("Failed to parse VDSID. Offending text: " + id2);
                    }

                    var datapoint = Module.CreateDatapoint(tempUint);
                    datapoint.UpdateDescriptions();
                    cylinderDatapoints.Add(datapoint);
                }

                // Only this type subscribes its datapoints, together with the injector status, so
                // that changes arrive through the DatapointReceived event.
                if (testType == CompressionTestType.PaccarCylinderContribution)
                {
                    injectorStatusDatapoint = Module.CreateDatapoint(UInt32.Parse(args[argIndex++]));
                    var subscribeDatapoints = new List<Datapoint>(cylinderDatapoints);
                    subscribeDatapoints.Add(injectorStatusDatapoint);
                    Module.SubscribeDatapoints(subscribeDatapoints);
                }

                engineRpmDatapoint = Module.GetDatapoint((Udi)54); // Mode 1, message 12
                UpdateEngineCrankingStatus();

                // Get firing order info from last test command
                var firingOrder = args[argIndex++];
                // The chart is sized by the number of cylinder ids received, with the firing order
                // text taken as sent.
                RootWorkItem.Invoke(new Action(() => view.UpdateGraphAttributes(testType, cylinderDatapoints.Count, firingOrder)));
            }
            else
            {
                // This field is parsed to check it but its value is discarded.
                Int32.Parse(args[argIndex++]);
                int categoryId = Int32.Parse(args[argIndex++]);
                var category = Module.GetCategoryById(categoryId);
                var datapointList = category.GetDatapoints();
                int count = 0;
                foreach (var item in datapointList)
                {
                    // Skips entries whose long description ends with "executionstatus" (compared
                    // case-insensitively) and keeps at most the first six others. This matches the
                    // fixed six-cylinder firing order passed to the view.
                    if (item.LongDescription.EndsWith("executionstatus", StringComparison.CurrentCultureIgnoreCase) == false)
                    {
                        if (count++ < 6)
                        {
                            cylinderDatapoints.Add(item);
                        }
                    }
                }
                RootWorkItem.Invoke(new Action(() =>
                {
                    view.UpdateGraphAttributes(testType, cylinderDatapoints.Count, "1-2-3-4-5-6");
                    view.CylinderButtonsEnabled = false;
                    view.QuickListButtonEnabled = false;
                    view.ResetButtonEnabled = false;
                    view.GraphVisible = true;
                }));
            }

            // Attached last, so the handler sees a fully set test type and injector datapoint.
            Module.DatapointReceived += Module_DatapointReceived;
        }

        /// <summary>
        /// The behaviour depends on the test type and on how many completions have already arrived
        /// for it.
        /// </summary>
        private void HandleUpdateSuccess(string[] args)
        {
            switch (testType)
            {
                // Relative compression starts the countdown on the first completion only. Any
                // later completion is ignored while a thread object exists.
                case CompressionTestType.RelativeCompression:
                    if (compressionTestThread != null)
                    {
                        break;
                    }

                    compressionTestThread = new Thread(Thread_PerformCountdown);
                    compressionTestThread.Start();
                    break;
                // The first completion starts the countdown and sends the start code. The next
                // completion arrives while the thread is still running (waiting after zero) and
                // shows the results.
                case CompressionTestType.CylinderCompression:
                    if (!compressionThreadRunning)
                    {
                        compressionTestThread = new Thread(Thread_PerformCountdown);
                        compressionTestThread.Start();
                        var command = ((int)TestCommand.CompressionStart).ToString("d");
                        Module.SendMessageResponse((short)0, command);
                    }
                    else
                    {
                        ShowVolvoCompressionTestResults();
                    }
                    break;
                // These three types share the start path: the first completion starts the chart
                // refresh thread, and each later completion is the acknowledgement of a cut,
                // enable or start/stop step.
                case CompressionTestType.CylinderContribution:
                case CompressionTestType.CylinderBalancing:
                case CompressionTestType.PaccarCylinderContribution:
                    if (!contributionTestStarted)
                    {
                        // Stops and joins any earlier thread, then clears the event so that the
                        // new chart loop does not exit at once.
                        if (compressionTestThread != null)
                        {
                            stopSignal.Set();
                            compressionTestThread.Join();
                            stopSignal.Reset();
                        }
                        compressionTestThread = new Thread(Thread_UpdateChart);
                        compressionTestThread.Start();
                        contributionTestStarted = true;
                        RootWorkItem.Invoke(new Action(() =>
                        {
                            view.QuickListButtonEnabled = true;
                            view.ResetButtonEnabled = true;
                        }));
                    }
                    else
                    {
                        RootWorkItem.Invoke(new Action(() =>
                        {
                            view.QuitButtonEnabled = true;
                            if (testType == CompressionTestType.CylinderContribution)
                            {
                                // Start acts as "Enable all", so it is enabled only when a
                                // cylinder was cut. The label numbers cylinders from one; for
                                // example cylinderToCut 2 shows "Disabled Injector 3.", and the
                                // field then goes back to -1.
                                view.StartButtonEnabled = (cylinderToCut != -1);
                                view.CylinderButtonsEnabled = true;
                                view.ProgressLabelText = (cylinderToCut != -1) ? "Disabled Injector " + (cylinderToCut + 1) + "." : "Enabled all injectors.";
                                view.CutCylinder = cylinderToCut;
                                cylinderToCut = -1;
                            }
                            else if (testType == CompressionTestType.CylinderBalancing)
                            {
                                // Balancing goes back to its idle state here, so the next
                                // completion passes through the start path again. That path stops
                                // and restarts the refresh thread.
                                view.StartButtonEnabled = true;
                                view.StartButtonText = "Start";
                                contributionTestStarted = false;
                                view.QuickListButtonEnabled = false;
                                view.ResetButtonEnabled = false;
                            }
                            else if (testType == CompressionTestType.PaccarCylinderContribution)
                            {
                                // Cutting is driven by the cylinder buttons. Cut feedback comes
                                // from the injector status event.
                                view.StartButtonEnabled = false;
                                view.CylinderButtonsEnabled = true;
                            }
                        }));
                    }

                    break;
            }
        }

        /// <summary>
        /// Releases the countdown thread from its wait after zero and joins it, then draws the
        /// final values once.
        /// </summary>
        private void ShowVolvoCompressionTestResults()
        {
            stopSignal.Set();
            compressionTestThread.Join();
            RootWorkItem.Invoke(new Action(() =>
            {
                view.GraphVisible = true;
                view.CountdownLabelVisible = false;
                view.ProgressLabelText = "Test completed.";
                view.QuitButtonEnabled = true;
                view.StartButtonEnabled = true;
                view.PrintButtonVisible = true;
                view.StartButtonText = "Start Again";
            }));
            UpdateChartValues();
        }

        public int GetAssociatedParameters(int associatedCatId)
        {
            return 1;
        }
        #endregion
        /// <summary>
        /// Runs until the stop event is set, redrawing the chart about every 125 ms.
        /// </summary>
        private void Thread_UpdateChart()
        {
            string buttonText = string.Empty;
            // For balancing, the start button becomes the stop control and is enabled before the
            // common UI setup is posted.
            if (testType != CompressionTestType.CylinderBalancing)
            {
                buttonText = "Enable all";
            }
            else
            {
                // Don't enable stop button until after it's started.
                buttonText = "Stop";
                RootWorkItem.BeginInvoke(new Action(() => view.StartButtonEnabled = true));
            }
            // Prepare all visible
            RootWorkItem.BeginInvoke(new Action(() =>
            {
                view.StartButtonText = buttonText;
                view.GraphVisible = true;
                view.CylinderButtonsVisible = true;
                view.QuitButtonEnabled = true;
                view.ProgressLabelText = "Press Quit when done.";
            }));

            // Perform updates
            do
            {
                UpdateChartValues();
            } while (!stopSignal.WaitOne(125, false));
        }

        /// <summary>
        /// Readings that are not valid count as 0. Every call builds fresh lists, so the posted UI
        /// action keeps its own copy of the values.
        /// </summary>
        private void UpdateChartValues()
        {
            cylinderDatapoints.ForEach((dp) => dp.UpdateAttributes(DatapointAttributes.Value));
            var tempValues = new List<double>();
            double parsed = 0;
            foreach (Datapoint value in cylinderDatapoints)
            {
                parsed = 0;
                if (value.IsValidValue)
                {
                    ParseHelper.TryParse(value.Value, out parsed);
                }
                tempValues.Add(parsed);
            }

            var finalVals = new List<double>(tempValues);
            // Relative compression plots each cylinder as a percentage of the mean. Average throws
            // if the cylinder list is empty.
            if (testType == CompressionTestType.RelativeCompression)
            {
                var meanValue = tempValues.Average();
                finalVals = tempValues.Select(val => CalculateStdDev(val, meanValue)).ToList();
            }

            if (engineRpmDatapoint != null)
            {
                engineRpmDatapoint.UpdateAttributes(DatapointAttributes.Value | DatapointAttributes.Status); // Mode 1, message 12
            }

            // Posted without waiting, so the worker thread does not block on the UI thread.
            RootWorkItem.BeginInvoke(new Action(() =>
            {
                if (view != null)
                {
                    view.UpdateGraphData(finalVals.ToArray());
                    if (engineRpmDatapoint != null && testType != CompressionTestType.CylinderCompression)
                    {
                        view.CrankRpmLabelText = engineRpmDatapoint.ValueWithUnit;
                    }
                }
            }));
        }

        /// <summary>
        /// Returns the reading as a percentage of the mean, capped at 100. For example, with a mean
        /// of 100 a reading of 90 gives 90 and a reading of 110 gives 100.
        /// </summary>
        private double CalculateStdDev(double val, double mean)
        {
            var result = val - mean;
            // With a zero mean the difference is not divided, so all-zero readings each give 100.
            if (mean != 0)
            {
                result /= mean;
            }

            result = (result * 100) + 100;
            if (result > 100)
            {
                result = 100;
            }
            return result;
        }

        /// <summary>
        /// Handles the module's no-response error by stopping any countdown and making a retry
        /// possible.
        /// </summary>
        private void HandleUpdateFailure(string[] args)
        {
            // Kill countdown test
            if (testType == CompressionTestType.CylinderCompression)
            {
                // Only a running countdown is joined. Otherwise the thread has already returned or
                // was never started.
                if (compressionThreadRunning)
                {
                    stopSignal.Set();
                    compressionTestThread.Join();
                }
                RootWorkItem.Invoke(new Action(() => view.CountdownLabelVisible = false));
            }

            // Show error message and prepare to start again
            RootWorkItem.Invoke(new Action(() =>
            {
                view.QuitButtonEnabled = true;
                // Once a contribution-style test has started, the retry is done with the cylinder
                // buttons, or with Start for balancing, and any cut highlight is cleared.
                if (contributionTestStarted)
                {
                    view.CutCylinder = -1;
                    cylinderToCut = -1;
                    if (testType != CompressionTestType.CylinderBalancing)
                    {
                        view.CylinderButtonsEnabled = true;
                        view.CutCylinder = -1;
                        cylinderToCut = -1;
                    }
                    else
                    {
                        view.StartButtonEnabled = true;
                    }
                }
                else
                {
                    view.StartButtonEnabled = true;
                }
                view.ProgressLabelText = "Test failed. Cycle ignition and retry.";
            }));
        }
        #region IGenericPresenter Members
        /// <summary>
        /// The first '§' field is the result code. int.Parse throws on a non-numeric code, and
        /// codes that match no case are ignored.
        /// </summary>
        public void ParseMessage(string message)
        {
            var args = message.Split('§');
            var command = int.Parse(args[0]);

            switch (command)
            {
                // Process response with test name and limits
                case (int)ResultMessage.SuccessCompStart:
                    HandleStartSpecialTestMessage(args);
                    break;
                case (int)ResultMessage.SuccessCompComplete:
                    // Skipped once after a reset, since that completion only acknowledges the
                    // reset command.
                    if (!resetButtonClicked)
                    {
                        HandleUpdateSuccess(args);
                    }
                    resetButtonClicked = false;
                    break;
                // Process response of test failure
                case (int)ResultMessage.ErrorCompNoResponse:
                    HandleUpdateFailure(args);
                    break;
                // Process response when screen is closed and onboard test is cancelled.
                case (int)ResultMessage.SuccessTestCancelled:
                    // Answers the module's cancel notice with the bare stop code.
                    var stopCommand = ((int)TestCommand.CompressionStop).ToString("d");
                    Module.SendMessageResponse((short)0, stopCommand);
                    break;
            }
        }

        /// <summary>
        /// The order matters: the worker thread must be joined while the stop event is still open,
        /// because it waits on that event.
        /// </summary>
        public void Dispose()
        {
            if (compressionTestThread != null)
            {
                stopSignal.Set();
                compressionTestThread.Join();
            }

            // Unsubscribes only datapoints that are still subscribed. Types that never subscribed
            // produce an empty list and no call.
            var dpSubscribed = cylinderDatapoints.Where(dp => dp.Subscribed).ToList();
            if (injectorStatusDatapoint != null && injectorStatusDatapoint.Subscribed)
            {
                dpSubscribed.Add(injectorStatusDatapoint);
            }

            if (dpSubscribed.Any())
            {
                Module.UnsubscribeDatapoints(dpSubscribed);
            }

            // Detaching first keeps injector status events from reaching a view that is being
            // closed.
            Module.DatapointReceived -= Module_DatapointReceived;
            RootWorkItem.Invoke(new Action(() => Utility.CloseView(view)));
            stopSignal.Close();
        }
        #endregion
    }
}
