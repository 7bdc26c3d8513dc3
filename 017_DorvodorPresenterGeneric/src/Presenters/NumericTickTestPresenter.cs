/*
 * Drives a numeric target-value test screen. It turns §-separated messages into view updates and
 * sends START, STOP and QUIT commands back through the module. ParseMessage is the entry point. A
 * start message creates the tested datapoint, shows and subscribes associated datapoints, and
 * builds the list of tick strings that the arrow buttons step through. The view's events call the
 * private handlers, which keep selectedTick, enteredValue and the button states in step, and
 * resend START when a running stoppable test gets a new value. Update, completion and error
 * messages later re-enable the controls OnStart locked, and Dispose detaches handlers,
 * unsubscribes datapoints and closes the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dorvodor.IQ.Xvds;
using Dorvodor.IQ.PluginSupport;
using OpenNETCF.IoC;
using Dorvodor.Presenter.Generic.Views;
using Dorvodor.Presenter.Plugin.Base;
using Dorvodor.Presenter.Plugin.Base.Views;
using Dorvodor.Presenter.Plugin.Base.Model;
using Dorvodor.Presenter.Plugin.Base.Utilities;
using Dorvodor.IQ.Common;

namespace Dorvodor.Presenter.Generic.Presenters
{
    /// <summary>
    /// Most view writes go through RootWorkItem.Invoke; the constructor and the button handlers
    /// read view.TestRunning directly.
    /// </summary>
    public class NumericTickTestPresenter : IGenericPresenter, IDisposable
    {
        #region Private member data
        private Module module;
        /// <summary>
        /// The tested datapoint, created from the start message. It stays null until then, and
        /// while it is null UpdatePlusMinusButtonsEnabled only acts when disabling both arrows.
        /// </summary>
        private Datapoint datapoint;
        /// <summary>
        /// Datapoints unsubscribed on quit and on Dispose. SubscribeAssociatedDPs replaces it with
        /// the view's list, and a datapoints request appends to it. Dispose sets it to null, which
        /// the null checks below allow for.
        /// </summary>
        private IList<Datapoint> subscribedDps = new List<Datapoint>();
        /// <summary>
        /// Datapoints passed to the constructor; GetAssociatedParameters shows each one and returns
        /// their count.
        /// </summary>
        private IList<Datapoint> associatedDps = new List<Datapoint>();
        private INumericTickTestView view;
        /// <summary>
        /// HTML for the info screen; the info button is shown only when this is non-empty.
        /// </summary>
        private string htmlInfoText;
        /// <summary>
        /// Formatted tick values in ascending order from the minimum to the maximum, built by
        /// SetupNumericTicks. It is empty until then, and the arrow handlers do nothing while it is
        /// empty.
        /// </summary>
        private IList<string> ticks = new List<string>();
        /// <summary>
        /// Text sent with START and STOP. It holds either the selected tick or the number typed
        /// into the view, exactly as entered.
        /// </summary>
        private string enteredValue = string.Empty;
        /// <summary>
        /// Index into ticks; -1 means nothing is selected yet, and the first increment turns it
        /// into 0.
        /// </summary>
        private int selectedTick = -1;
        /// <summary>
        /// Set once an IS_STOPPABLE code arrives and never cleared. It decides whether Start
        /// toggles to Stop and whether arrow presses resend START during a running test.
        /// </summary>
        private bool isTestStoppable = false;
        #endregion

        /// <summary>
        /// Filled from field 4 of the start message; new int() gives 0 until then.
        /// </summary>
        public int testID = new int();

        /// <summary>
        /// Wires the view events but not the module's DatapointReceived event, which is attached
        /// only once a start message is handled.
        /// </summary>
        public NumericTickTestPresenter(Module module, INumericTickTestView view, string htmlInfoText, List<Datapoint> datapoints)
        {
            this.module = module;
            this.view = view;
            this.htmlInfoText = htmlInfoText;
            this.associatedDps = datapoints;

            view.TestRunning = false;

            // Wire up UI events
            view.DecrementValue += new EventHandler(DecrementBtnClicked);
            view.IncrementValue += new EventHandler(IncrementBtnClicked);
            view.NewVaule += new EventHandler<GenericEventArgs<string>>(StartTestBtnClicked);
            view.QuitTestButtonClicked += new EventHandler(QuitTestBtnClicked);

            view.SubscribeAssociatedDataPoints += new EventHandler(SubscribeAssociatedDPs);
            view.UnsubscribeAssociatedDatapoints += new EventHandler(UnsubscribeAssosicatedDPs);

            view.ShowInfoText += new EventHandler(view_ShowInfoText);
            view.InfoButtonVisible = !string.IsNullOrEmpty(htmlInfoText);
        }

        private void view_ShowInfoText(object sender, EventArgs e)
        {
            string testName = string.Empty;
            // Reads the test name through RootWorkItem.Invoke, then navigates with a model whose
            // TestId is fixed at 0.
            RootWorkItem.Invoke(new Action(() =>
                {
                    testName = view.TestName;
                }
            ));
            InfoTextModel infoText = new InfoTextModel
            {
                Html = htmlInfoText,
                TestId = 0,
                TestName = testName
            };
            ApplicationController.NavigateTo("view:infoscreenview", infoText);
        }

        #region View button event handlers

        /// <summary>
        /// Decrements the target value of the test
        /// </summary>
        private void DecrementBtnClicked(object sender, EventArgs e)
        {
            // Without ticks there is nothing to step to, so the press is ignored.
            if (ticks.Count == 0) return;

            // Clamps at the first tick; from -1 this also selects index 0. Example: index 3 goes
            // to 2, and index 0 stays 0.
            if (selectedTick > 0)
                selectedTick--;
            else selectedTick = 0;
            enteredValue = ticks[selectedTick];

            view.TextBoxText = enteredValue;
            // Passing false asks for the limit-based enabling, so the minus button turns off once
            // the minimum is reached.
            UpdatePlusMinusButtonsEnabled(false);

            // A running stoppable test gets a fresh START with the new value, so the change takes
            // effect without stopping.
            if (view.TestRunning && isTestStoppable)
                OnStart();
        }

        /// <summary>
        /// Increments the target value of the test
        /// </summary>
        private void IncrementBtnClicked(object sender, EventArgs e)
        {
            if (ticks.Count == 0) return;

            // Stops at the last tick; from -1 it moves to 0. Example: with 10 ticks, index 9 stays
            // 9.
            if (selectedTick < (ticks.Count - 1))
                selectedTick++;
            enteredValue = ticks[selectedTick];

            view.TextBoxText = enteredValue;
            UpdatePlusMinusButtonsEnabled(false);

            // Same resend rule as in the decrement handler.
            if (view.TestRunning && isTestStoppable)
                OnStart();
        }

        /// <summary>
        /// Starts or stops the test with the entered value
        /// </summary>
        private void StartTestBtnClicked(object sender, GenericEventArgs<string> e)
        {
            double dEntered;
            // A value that is not a number is ignored entirely: no command is sent and
            // enteredValue is not changed.
            if (double.TryParse(e.Value, out dEntered) == false)
                return;
            // The typed text is kept as it is, not replaced by a tick, so STOP and START carry the
            // exact entry.
            enteredValue = e.Value;
            
            // Selects the highest tick that is not greater than the typed value. Example: with
            // ticks 0, 10, 20 and an entry of 15, index 2 is the first one above 15, so
            // selectedTick becomes 1. If no tick is above the entry, selectedTick is left as it
            // was. A non-numeric entry is ignored above.
            for (int index = 1; index < ticks.Count; index++)
            {
                if (double.Parse(ticks[index]) > dEntered)
                {
                    selectedTick = index - 1;
                    break;
                }
            }

            // Acts as a toggle: a running test is stopped, otherwise it is started.
            if (view.TestRunning)
            {
                OnStop();
            }
            else
            {
                OnStart();
            }

            // A test that cannot be stopped gets STOP right after START, which leaves the view not
            // running. The controls OnStart disabled stay off until an update, completion or error
            // message re-enables them. If the test was already running, this sends a second STOP.
            if (isTestStoppable == false)
            {
                OnStop();
            }
        }

        private void OnStop()
        {
            // Resets the view to the not-running state, then sends the command code as an integer
            // (format d), a § and enteredValue, for example code§15.
            RootWorkItem.Invoke(new Action(() =>
                {
                    view.TestRunning = false;
                    view.StartButtonText = "Start";                    
                }
            ));
            string commandParameters = string.Format("{0:d}§{1}", TestCommand.NumericTick_STOP, enteredValue);

            module.SendMessageResponse(0, commandParameters);
        }

        private void UpdatePlusMinusButtonsEnabled(bool testInProgress)
        {
            // During a test both arrows are off. Otherwise each arrow is enabled only while the
            // value is inside the limits. If enteredValue or a limit fails to parse, or no
            // datapoint exists yet, the buttons keep their current state.
            if (testInProgress)
                RootWorkItem.Invoke(new Action(() =>
                    {
                        view.PlusButtonEnabled = view.MinusButtonEnabled = false;
                    }
                ));
            else if (datapoint != null)
            {
                double dValue = 0.0;
                double dMin = 0.0;
                double dMax = 0.0;

                if (ParseHelper.TryParse(enteredValue, out dValue) == true &&
                    ParseHelper.TryParse(this.datapoint.MaximumValue, out dMax) == true &&
                    ParseHelper.TryParse(this.datapoint.MinimumValue, out dMin) == true)
                {
                    RootWorkItem.Invoke(new Action(() =>
                        {
                            // Limits are rounded inward to one decimal, as the ticks are. Example:
                            // a maximum of 99.97 gives 99.9, so a value of 99.9 disables plus.
                            view.PlusButtonEnabled = dValue < (Math.Floor(dMax * 10) / 10);
                            view.MinusButtonEnabled = dValue > (Math.Ceiling(dMin * 10) / 10);
                        }
                    ));
                }
            }
        }

        private void OnStart()
        {
            // Marks the view running first. A stoppable test only relabels Start as Stop. Any
            // other test locks the start button, both arrows, quit and the text box, so nothing
            // can change while it runs.
            RootWorkItem.Invoke(new Action(() =>
                {
                    view.TestRunning = true;
                }));
            if (isTestStoppable)
            {
                RootWorkItem.Invoke(new Action(() =>
                    {
                        view.StartButtonText = "Stop";
                    }
                ));
            }
            else
            {
                RootWorkItem.Invoke(new Action(() =>
                    {
                        view.StartButtonEnabled = false;
                    }
                ));
                UpdatePlusMinusButtonsEnabled(true);
                RootWorkItem.Invoke(new Action(() =>
                    {
                        view.QuitButtonEnabled = view.TextBoxEnabled = false;
                    }
                ));
            }

            // Same layout as STOP: integer command code, §, then the entered text.
            string commandParameters = string.Format("{0:d}§{1}", TestCommand.NumericTick_START, enteredValue);

            module.SendMessageResponse(0, commandParameters);
        }

        private void QuitTestBtnClicked(object sender, EventArgs e)
        {
            // Unsubscribes before telling the module to quit. The QUIT command carries an empty
            // value after the §.
            UnsubscribeAssosicatedDPs(null, null);

            string commandParameters = string.Format("{0:d}§", TestCommand.NumericTick_QUIT);
            module.SendMessageResponse(0, commandParameters);
        }

        #endregion

        #region Private helper methods

        private void DetachEventHandlers()
        {
            // Delegates compare equal by target and method, so a newly created delegate removes
            // the one added earlier.
            module.DatapointReceived -= new DatapointReceivedEventHandler(module_DatapointReceived);
            RootWorkItem.Invoke(new Action(() =>
                {
                    view.DecrementValue -= new EventHandler(DecrementBtnClicked);
                    view.IncrementValue -= new EventHandler(IncrementBtnClicked);
                    view.NewVaule -= new EventHandler<GenericEventArgs<string>>(StartTestBtnClicked);
                    view.QuitTestButtonClicked -= new EventHandler(QuitTestBtnClicked);
                    view.SubscribeAssociatedDataPoints -= new EventHandler(SubscribeAssociatedDPs);
                    view.UnsubscribeAssociatedDatapoints -= new EventHandler(UnsubscribeAssosicatedDPs);
                }
            ));
        }

        private void module_DatapointReceived(object sender, DatapointReceivedEventArgs e)
        {
            // Refreshes the listed attributes of the received datapoint before the view redraws
            // it.
            e.Datapoint.UpdateAttributes(DatapointAttributes.Status | DatapointAttributes.History |
                DatapointAttributes.Limits | DatapointAttributes.Format | DatapointAttributes.FormatCharacters |
                DatapointAttributes.EnumList | DatapointAttributes.Satisfaction);

            RootWorkItem.Invoke(new Action(() =>
                {
                    this.view.UpdateDatapointValues(e.Datapoint);
                }
            ));
        }

        /// <summary>
        /// Subscribes to associated datapoints on the IPC.
        /// </summary>
        private void SubscribeAssociatedDPs(object sender, EventArgs e)
        {
            // Replaces subscribedDps with the view's current list, so it also holds datapoints
            // that were already subscribed.
            RootWorkItem.Invoke(new Action(() =>
                {
                    subscribedDps = view.GetDatapointsToSubscribe();
                }
            ));
            if (subscribedDps.Count > 0)
            {
                List<Datapoint> newDatapointList = new List<Datapoint>();
                foreach (Datapoint dp in subscribedDps)
                {
                    //if the datapoint isn't subscribed yet then add it to the new list
                    if (module.SubscribedDatapoints.Contains(dp) == false)
                    {
                        newDatapointList.Add(dp);
                        // Only datapoints not yet subscribed get their condition and value
                        // refreshed and redrawn here.
                        dp.UpdateAttributes(DatapointAttributes.Condition | DatapointAttributes.Value);
                        RootWorkItem.Invoke(new Action(() =>
                            {
                                this.view.UpdateDatapointValues(dp);
                            }
                        ));
                    }
                }
                // Called even when every datapoint was already subscribed, in which case the list
                // is empty.
                module.SubscribeDatapoints(newDatapointList);
            }
        }

        private void UnsubscribeAssosicatedDPs(object sender, EventArgs e)
        {
            // Checks for null because Dispose sets the list to null; clearing makes a second call
            // a no-op.
            if (subscribedDps != null && subscribedDps.Count > 0)
            {
                module.UnsubscribeDatapoints(subscribedDps);
                subscribedDps.Clear();
            }
        }

        /// <summary>
        /// Gets the datapoints associated with this download.
        /// </summary>
        /// <param name="associatedCatId">The datapoint catagory.</param>
        /// <returns>The number of datapoints found.</returns>
        public int GetAssociatedParameters(int associatedCatId)
        {
            // Works on a copy of associatedDps, so the constructor's list is only read.
            IList<Datapoint> datapoints = new List<Datapoint>();
            foreach (Datapoint d in associatedDps)
            {
                datapoints.Add(d);
            }

            foreach (Datapoint dp in datapoints)
            {
                dp.UpdateDescriptions();
                dp.UpdateAttributes(DatapointAttributes.Condition | DatapointAttributes.Value);
                RootWorkItem.Invoke(new Action(() =>
                    {
                        this.view.ShowParameters(dp);
                    }
                ));
            }
            // No datapoints are filtered out, so the count equals the number given to the
            // constructor.
            return datapoints.Count;
        }

        /// <summary>
        /// Handles the special message that contains the special test start parameters
        /// </summary>
        /// <param name="subString">The message string</param>
        /// <returns>The index to continue string evaluation</returns>
        private int HandleStartSpecialTestMessage(string[] subString)
        {
            // Fields 0 and 1 are not read here. Field 2 is the datapoint id, field 3 the category
            // id and field 4 the test id. The int and uint Parse calls throw on a malformed field.
            int fieldIndex = 2;
            uint datapointId = uint.Parse(subString[fieldIndex++]);
            this.datapoint = module.CreateDatapoint(datapointId);

            int associatedCatId = int.Parse(subString[fieldIndex++]);
            testID = int.Parse(subString[fieldIndex++]);

            int associatedDpCnt = 0;
            associatedDpCnt = GetAssociatedParameters(associatedCatId);
            // Subscription runs only when there is at least one associated datapoint.
            if (associatedDpCnt > 0)
            {
                RootWorkItem.Invoke(new Action(() =>
                    {
                        SubscribeAssociatedDPs(null, null);
                    }
                ));
            }

            // The limits fetched here are what SetupNumericTicks and UpdatePlusMinusButtonsEnabled
            // parse.
            if (datapoint != null)
            {
                datapoint.UpdateAttributes(DatapointAttributes.Limits |
                    DatapointAttributes.Status | DatapointAttributes.History |
                    DatapointAttributes.Format | DatapointAttributes.FormatCharacters | DatapointAttributes.EnumList |
                    DatapointAttributes.Satisfaction | DatapointAttributes.UnitsComment |DatapointAttributes.ReferenceUrl);
                datapoint.UpdateDescriptions();

                RootWorkItem.Invoke(new Action(() =>
                    {
                        view.TestName = datapoint.LongDescription;
                        view.UpdateMinMaxValues(datapoint.MinimumValue, datapoint.MaximumValue, datapoint.Units);
                        // Initial text; SetupNumericTicks replaces it with the actual step.
                        view.TestStatus = "Use arrow buttons to change desired value by increments of 10.";
                    }
                ));

                SetupNumericTicks();
            }

            // Attached only after a start message; DetachEventHandlers removes it.
            module.DatapointReceived += new DatapointReceivedEventHandler(module_DatapointReceived);

            // Post-increment returns the value before adding. After reading fields 2 to 4 this
            // returns 5, so ParseMessage resumes at field 5 and field 1 is skipped.
            return fieldIndex++;
        }

        /// <summary>
        ///       
        ///		Tick=100.0§ such like this for unit SINGLE, 
        ///		Tick=20,0§ for the 0.2V-unit of ELECTRICAL_POTENTIAL_VECTOR, 
        ///		Tick=10.0;1000§ for the 0.1%-unit of PRESSURE_DIFFERENCE_PERCENT (= 20...100%-range)
        ///
        /// </summary>
        private void SetupNumericTicks()
        {
            // Any exception, such as a limit that does not parse, ends setup silently. Because
            // ticks is cleared only after both limits parse, a failure there leaves the previous
            // list in place.
            try
            {
                double dMin = double.Parse(this.datapoint.MinimumValue);
                double dMax = double.Parse(this.datapoint.MaximumValue);
                this.ticks.Clear();

                int nbrTick = 10;
                // Exactly 0 to 100 gets 11 ticks so the step is 10; other ranges get 10. Example:
                // 0..90 gives (90-0)/9 = 10, and 0..100 gives 100/10 = 10.
                if ((dMin == 0) && (dMax == 100))
                {
                    nbrTick = 11;
                }
                double dTick = (dMax - dMin) / (nbrTick -1);
				
				bool bFoundTick = false;
                this.datapoint.UpdateAttributes(DatapointAttributes.Reference);

                if (this.datapoint != null)
                {
                    // Each §-separated entry of the form Tick=value overrides the computed step. A
                    // later entry overrides an earlier one, and bFoundTick reflects only the last
                    // entry's parse.
                    string[] otherRef = this.datapoint.ReferenceUrl.Split(new char[] { '§' });
                    foreach (string s in otherRef)
                    {
                        if (string.IsNullOrEmpty(s) == false)
                        {
                            string[] p = s.Split('=');
                            if (p.Length >= 2 && p[0] == "Tick")
                            {
                                string[] st = p[1].Split(';');
                                // In metric units a two-part value uses its second part; otherwise
                                // the first part is used.
                                if ((this.module.UnitType == UnitType.Metric) && (st.Length == 2))
                                {
                                    // means a specified unit-count like: Tick=10.0;1000
                                    bFoundTick = ParseHelper.TryParse(st[1], out dTick);
                                }
                                else
                                {
                                    if (st.Length > 0)
                                    {
                                        // means normal, use the tick without unit-count
                                        bFoundTick = ParseHelper.TryParse(st[0], out dTick);
                                    }
                                }
                            }
                        }
                    }
                }

                string format;
                // Steps of 1 or more are shown without decimals, smaller ones with one. Example: a
                // step of 10 shows 10, and a step of 0.5 shows 0.5.
                if (dTick >= 1)
                {
                    format = "{0:f0}";
                }
                else
                {
                    format = "{0:f1}";
                }
                if (bFoundTick == true)
                {
                    // Walks from the minimum in fixed steps. The first tick is rounded up and
                    // later ones down to one decimal, so ticks stay inside the limits. Example:
                    // 20..95 with a step of 10 gives 20, 30, ..., 90.
                    double x = dMin;
                    for (; x <= dMax; x += dTick)
                    {
                        if (x == dMin)
                        {
                            this.ticks.Add(string.Format(format, (Math.Ceiling(x * 10) / 10)));
                        }
                        else
                        {
                            this.ticks.Add(string.Format(format, (Math.Floor(x * 10) / 10)));
                        }
                    }
                    // add the maximum as last tick if the steps did not reach it
                    string lastTick = string.Format(format, (Math.Floor(dMax * 10) / 10));
                    // Continuing 20..95: the loop ends at x = 100, and 95 differs from the last
                    // tick 90, so 95 is added. With 0..100 and a step of 10 the last tick is
                    // already 100, so nothing is added.
                    if (x > dMax && (this.ticks.Count == 0 || this.ticks[this.ticks.Count - 1] != lastTick))
                    {
                        this.ticks.Add(lastTick);
                    }
                }
                else
                {
                    // Without a Tick entry exactly nbrTick values are produced, and any value past
                    // the maximum is clamped to it. Example: 0..100 yields 0, 10, ..., 100.
                    double tick = dMin;
                    for (int i = 0; i < nbrTick; i++)
                    {
                        if (tick > dMax)
                        {
                            tick = dMax;
                        }
                        if (tick == dMin)
                        {
                            this.ticks.Add(string.Format(format, (Math.Ceiling(tick * 10) / 10)));
                        }
                        else
                        {
                            this.ticks.Add(string.Format(format, (Math.Floor(tick * 10) / 10)));
                        }
                        tick += dTick;
                    }
                }

                RootWorkItem.Invoke(new Action(() =>
                    {
                        // On the first setup selectedTick is -1, so this selects index 0, shows
                        // the minimum and sets the arrow states. The status then shows the step in
                        // the ticks' format.
                        IncrementBtnClicked(null, null);
                        view.TestStatus = string.Format("Use arrow buttons to change desired value by increments of " + format + ".", dTick);
                    }
                ));

            }
            catch { }
        }
        #endregion

        /// <summary>
        /// Parses the service routine start message.
        /// </summary>
        /// <param name="message">The message to parse.</param>
        public void ParseMessage(string message)
        {
            short messageIndex = 0;
            // Each field that parses as a short is taken as a command code, and its handler may
            // consume the fields after it. Fields that do not parse are skipped.
            string[] subString = message.Split('§');

            int fieldIndex = 0;
            while (fieldIndex < subString.Length)
            {
                if (ParseHelper.TryParse(subString[fieldIndex++], out messageIndex))
                {
                    switch (messageIndex)
                    {
                        case (short)TestCommand.SEND_MESSAGE_START:
                            // Resumes at the index the start handler returns.
                            fieldIndex = HandleStartSpecialTestMessage(subString);
                            break;
                        case (short)TestCommand.SEND_MESSAGE_UPDATE:
                            {
                                RootWorkItem.Invoke(new Action(() =>
                                    {
                                        // A running stoppable test stays in progress; otherwise
                                        // the update means the run is over. Both cases re-enable
                                        // the controls OnStart locked.
                                        if (view.TestRunning && isTestStoppable)
                                        {
                                            view.TestStatus = "Test in progress, use arrow buttons to change desired value.";
                                        }
                                        else
                                        {
                                            view.TestStatus = "Test completed.";
                                        }
                                        view.StartButtonEnabled = view.QuitButtonEnabled = view.TextBoxEnabled = true;
                                    }
                                ));
                                UpdatePlusMinusButtonsEnabled(false);
                            }
                            break;
                        case (short)TestCommand.REQUEST_MESSAGE_DATAPOINTS:
                            {
                                // The next field is the datapoint id. The datapoint is shown,
                                // subscribed directly if needed, and added to subscribedDps so
                                // that quit and Dispose unsubscribe it.
                                uint intDatapointId = uint.Parse(subString[fieldIndex++]);
                                Datapoint testDatapoint = module.CreateDatapoint(intDatapointId);
                                testDatapoint.UpdateDescriptions();
                                testDatapoint.UpdateAttributes(DatapointAttributes.Condition | DatapointAttributes.Value);
                                RootWorkItem.Invoke(new Action(() =>
                                    {
                                        view.ShowParameters(testDatapoint);
                                    }
                                ));
                                if (testDatapoint.Subscribed == false)
                                {
                                    // Do the Subscribe here
                                    testDatapoint.Subscribe();
                                }

                                // Place dp reference in list
                                subscribedDps.Add(testDatapoint);
                            }
                            break;
                        case (short) TestCommand.DATAPOINT_HAS_COMPLETED:
                            {
                                // Skips one field; the return code follows it. Example:
                                // code§x§rc§text reads the return code from field 2 and the text
                                // from field 3.
                                fieldIndex ++;
                                RootWorkItem.Invoke(new Action(() =>
                                    {
                                        // The lambda advances the captured fieldIndex, the same
                                        // variable the loop uses. The free-text field is not
                                        // consumed, so the loop next tries it as a command code.
                                        if (fieldIndex < subString.Length && string.IsNullOrEmpty(subString[fieldIndex]) == false)
                                        {
                                            view.TestStatus = ServiceRoutineCodes.GetReturnCodeStatus(int.Parse(subString[fieldIndex]));
                                            fieldIndex++;
                                            // if there are more fields, there contains the currently measured data e.g.: Status=ERROR_OK§CurrentPos = 25 
                                            // in this case, display the status in the status view
                                            if (fieldIndex < subString.Length && string.IsNullOrEmpty(subString[fieldIndex]) == false)
                                            {
                                                view.TestStatus = subString[fieldIndex];
                                            }
                                        }
                                        else
                                        {
                                            view.TestStatus = "Test Failed.";
                                        }
                                        view.StartButtonEnabled = view.QuitButtonEnabled = view.TextBoxEnabled = true;
                                    }
                                ));
                                UpdatePlusMinusButtonsEnabled(false);
                            }
                            break;
                        // Only sets the flag; the label changes to Stop the next time OnStart
                        // runs.
                        case (short)SpecialTestCodes.IDOT_ST_IS_STOPPABLE:
                            {
                                // Enable the Stop button
                                isTestStoppable = true;
                            }
                            break;
                        case (short)TestCommand.COMMAND_SEND_MESSAGE_ERROR:
                            // An error ends parsing, and any fields after it are ignored.
                            HandleSendMessageError(subString);
                            return;
                    }
                }
            }
        }

        private void HandleSendMessageError(string[] subString)
        {
            // Field 2 is the header, field 3 the detail and field 4 the button code passed to
            // ShowMessage.
            int fieldIndex = 2;
            string strHeader = subString[fieldIndex++];
            string strDetail = subString[fieldIndex++];
            if (String.IsNullOrEmpty(strDetail))
            {
                strDetail = "An unknown error has occurred. Please cycle the ignition off for 30 seconds and then back on. Then restart the test.";
            }
            int buttons = int.Parse(subString[fieldIndex++]);

            string displayMessage = string.Format("{0} : {1}", strHeader, strDetail);
            // Clears the busy indicator and status and re-enables the controls, and then OnStop
            // sends STOP with the last entered value and marks the test not running.
            RootWorkItem.Invoke(new Action(() =>
                {
                    view.HideBusyMessage();
                    view.ShowMessage(displayMessage, buttons, 64);
                    view.TestStatus = string.Empty;
                    view.StartButtonEnabled = view.QuitButtonEnabled = view.TextBoxEnabled = true;
                }
            ));
            UpdatePlusMinusButtonsEnabled(false);

            OnStop();
        }

        #region IDisposable Members

        public void Dispose()
        {
            // Detaches first so no view or module event reaches the presenter during teardown.
            DetachEventHandlers();

            // Unsubscribe from datapoints
            if (subscribedDps != null && subscribedDps.Count > 0)
            {
                module.UnsubscribeDatapoints(subscribedDps);
                subscribedDps.Clear();
                // Null marks the list as released; UnsubscribeAssosicatedDPs checks for it.
                subscribedDps = null;
            }

            RootWorkItem.Invoke(new Action(() =>
                {
                    // The view is closed last, through RootWorkItem.Invoke like the other view
                    // calls.
                    Utility.CloseView(view);
                }
            ));
        }

        #endregion
    }
}
