/*
 * Runs one module-side diagnostic test with a variable argument list: it parses module messages,
 * builds the test's argument controls and watched datapoints, sends start, stop and reset
 * commands, and keeps the view's buttons and progress label in step with the test's state.
 * ParseMessage must see an UPDATE_REQUEST first, because HandleStartTest sets testId and
 * statusDatapoint, and almost every other method branches on them. Most tests take their state
 * from the text of a status datapoint through IsActive, IsInactive and IsTestInitiated. Tests
 * without one toggle flags on START_SUCCESS instead. Short-lived threads poll for the state after
 * a start or stop, a countdown thread stops long tests when their time runs out, and every view
 * access goes through Invoke.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dorvodor.IQ.Xvds;
using System.Windows.Forms;

using Dorvodor.IQ.PluginSupport;
using ControlType = Dorvodor.Presenter.Plugin.Base.Views.ControlType;
using Dorvodor.Presenter.Generic.Model;
using Dorvodor.Presenter.Generic.Properties;
using Dorvodor.IQ.Common;
using Dorvodor.Presenter.Plugin.Base;
using Dorvodor.Presenter.Plugin.Base.Model;
using OpenNETCF.IoC;
using System.Threading;

namespace Dorvodor.Presenter.Generic.Presenters
{
	/// <summary>
	/// Implements IDisposable so the owner can cancel the delay timer, end the countdown thread,
	/// unhook the module event and unsubscribe watched datapoints when the test screen closes.
	/// </summary>
	public class VariableArgumentListPresenter : IGenericPresenter, IDisposable
	{
		#region Variables array
		/// <summary>
		/// Fallback countdown lengths in seconds, keyed by test id. GetAutoShutdownThreadRunTime
		/// uses them only when no associated datapoint gives a test time or length. A test not in
		/// the table gets 0 and so no countdown. For example, 1200 becomes a 20-minute TimeSpan in
		/// Thread_AutoShutdown.
		/// </summary>
		static TestIdThreadMap[] mapTestIdThread = new TestIdThreadMap[9]
		{
			new TestIdThreadMap() { id = Entities.VariableArgumentTestId.AftDefSystemLeak, threadRunningTime = 1200 },
			new TestIdThreadMap() { id = Entities.VariableArgumentTestId.AftDefSystemLeakEPA07, threadRunningTime =1200 },
			new TestIdThreadMap() { id = Entities.VariableArgumentTestId.FuelSystemLeakage, threadRunningTime =1200 },
			new TestIdThreadMap() { id = Entities.VariableArgumentTestId.DefLineHeater1Relay, threadRunningTime =28 },
			new TestIdThreadMap() { id = Entities.VariableArgumentTestId.DefTankHeater1Relay, threadRunningTime =28 },
			new TestIdThreadMap() { id = Entities.VariableArgumentTestId.DefLineHeater4Relay, threadRunningTime =28 },
			new TestIdThreadMap() { id = Entities.VariableArgumentTestId.FastIdleWarmup, threadRunningTime =900 },
			new TestIdThreadMap() { id = Entities.VariableArgumentTestId.PaccarAcmRelayTest, threadRunningTime =9 },
			new TestIdThreadMap() { id = Entities.VariableArgumentTestId.PaccarDefSystemLeak, threadRunningTime = 300 }
		};
        #endregion

		/// <summary>
		/// Manual-reset signal that ends the countdown early. Callers Set it and then Join the
		/// thread. Because a manual-reset event stays signaled, each new countdown thread Resets it
		/// before it starts waiting.
		/// </summary>
		ManualResetEvent autoShutdownThreadStopSignal = new ManualResetEvent(false);
        
        //The single subscribed datapoint the test uses to monitor it's status
        Datapoint statusDatapoint;

        /// <summary>
        /// Datapoint created from the id in UPDATE_REQUEST. Its long description is used as the
        /// test name in the view, on the info screen and in the success and failure labels.
        /// </summary>
        Datapoint testDp;
        //List of subscribed datapoints the user has opted to watch while the test is running
        IList<Datapoint> subscribedDps = new List<Datapoint>();
        //List of datapoints that will by default be listed on the view when the test was started
        IList<Datapoint> associatedDps = new List<Datapoint>();
        //List of arguments that will be passed to the specific test when started
        List<Plugin.Base.Model.TestArgument> arguments = new List<Plugin.Base.Model.TestArgument>();

        string previousTestStatus = String.Empty;
		/// <summary>
		/// Holds the most recent countdown thread; Join calls always target this one.
		/// StartAutoShutdownThread replaces it with a new thread each time a countdown begins.
		/// </summary>
		Thread autoShutdownThread;
		/// <summary>
		/// True while Thread_WaitForTestActive or Thread_WaitForTestInactive is polling. UpdateView
		/// returns early meanwhile, so the polling thread alone drives the buttons until it calls
		/// UpdateView at its end.
		/// </summary>
		bool waitThreadActive;
		/// <summary>
		/// Set when the status reads as active and cleared when it reads as inactive. For
		/// SCRMaintenance and the SCR air pressure check it is itself the running state, because
		/// their status checks read this flag.
		/// </summary>
		bool testStarted;
		/// <summary>
		/// Set by the countdown thread at its start and cleared at its end. Callers check it before
		/// signalling and joining, and StartAutoShutdownThread checks it before starting a second
		/// countdown.
		/// </summary>
		bool autoShutdownThreadActive;
		/// <summary>
		/// Starts true and is set false after the retry-limit message is first shown. Nothing here
		/// sets it back, so the message appears at most once per presenter.
		/// </summary>
		bool disPlayMessage = true;
        #region Properties
        Module module
        {
            get;
            set;
        }
        Views.IVariableArgumentListView view;
        /// <summary>
        /// Set from the UPDATE_REQUEST fields and selects the branch in nearly every method. Until
        /// that message arrives it holds the enum's default value.
        /// </summary>
        Entities.VariableArgumentTestId testId;
        string infoText = string.Empty;
        /// <summary>
        /// Running state of the fan override test, which has no status datapoint. Each
        /// START_SUCCESS flips it, and HandleUpdateFailure clears it.
        /// </summary>
        bool fanOverrideTestActive;
        /// <summary>
        /// Set by Thread_WaitForTestActive once the status shows the test started. Together with
        /// testStopped, it decides whether a retry-limit status counts as active or inactive for
        /// the EPA07 leak test.
        /// </summary>
        bool testInitiated;
        /// <summary>
        /// Set when the user presses Stop. It is cleared together with testInitiated whenever the
        /// status turns inactive.
        /// </summary>
        bool testStopped;

        /// <summary>
        /// Countdown length in seconds. It comes from GetAutoShutdownThreadRunTime, or from the
        /// first start argument for two tests, and it is also shown in the DEF coolant status text.
        /// </summary>
        int autoshutdownThreadRunTime;
        /// <summary>
        /// Delay-start timer that ticks every 200 ms. delayedStartBeginTime and
        /// delayedStartTimeSpan give the start moment and the chosen delay, and
        /// delayedStartCurrentTime is the time of the latest tick.
        /// </summary>
        System.Threading.Timer timerDelayStartTest;
        DateTime delayedStartBeginTime;
        DateTime delayedStartCurrentTime;
        TimeSpan delayedStartTimeSpan;
        /// <summary>
        /// Becomes true on the first tick of the delay timer and false once the timer sends the
        /// start request. While true, Stop cancels the delay instead of sending a stop command.
        /// </summary>
        bool delayStartCanBeStopped;

        //fields set only if testID is for intake air heater override test
        Datapoint intakeAirQuantity;
        /// <summary>
        /// Watched only for the intake air heater test. When its value parses to 0,
        /// module_DatapointReceived sends the stop request.
        /// </summary>
        Datapoint intakeAirOverrideTimeRemaingDatapoint;
        bool intakeAirTestIsActive = false;
        /// <summary>
        /// The on/off argument sent with the last intake air heater start, kept so the stop request
        /// can repeat it.
        /// </summary>
        string[] intakeAirSavedTestArgs;
        #endregion

        /// <summary>
        /// Hooks every view event and the module's DatapointReceived event. The thread created at
        /// the end only gives the field a value: it is never started, and StartAutoShutdownThread
        /// replaces it before any countdown runs.
        /// </summary>
        public VariableArgumentListPresenter(Module module, Views.IVariableArgumentListView view, string infoHTML, List<Datapoint> parameters)
        {
            this.module = module;
            this.view = view;
            this.infoText = infoHTML;
            this.view.InfoButtonVisible = !String.IsNullOrEmpty(infoText);
            // Keeps a reference to the caller's list rather than a copy. GetAssociatedParameters
            // and the countdown search through these datapoints.
            this.associatedDps = parameters;

            this.view.StartTestButtonClicked += new EventHandler(view_StartTestButtonClicked);
            this.view.QuitTestButtonClicked += new EventHandler(view_QuitTestButtonClicked);
            this.view.ArgumentsModified += new EventHandler(view_ArgumentsModified);
            this.view.SubscribeAssociatedDataPoints += new EventHandler(view_SubscribeAssociatedDataPoints);
            this.view.UnsubscribeAssociatedDatapoints += new EventHandler(view_UnsubscribeAssociatedDatapoints);
            this.view.ListBoxSelectedItemChanged += new EventHandler(view_ListBoxSelectedItemChanged);

            this.view.ShowInfoText += new EventHandler(view_ShowInfoText);
            this.module.DatapointReceived += new DatapointReceivedEventHandler(module_DatapointReceived);

            autoShutdownThread = new Thread(Thread_AutoShutdown);
        }

        /// <summary>
        /// Runs the action through RootWorkItem.Invoke. Callers that set a captured local inside
        /// the lambda and read it straight afterwards, such as the delay time or the selected text,
        /// depend on the action having run when this returns.
        /// </summary>
        void Invoke(Action action)
        {
            RootWorkItem.Invoke(action);
        }

        /// <summary>
        /// Maps the status text of the current test to "running". The mapping differs per test. Fan
        /// override and the SCR air pressure check read flags instead, and only the DEF coolant
        /// case allows a null statusDatapoint. IsActive and IsInactive can both be false, which
        /// UpdateView treats as a pending state.
        /// </summary>
        bool IsActive()
        {
            switch (testId)
            {
                case Entities.VariableArgumentTestId.AFTShutoffValveInjectorOverride:
					if (statusDatapoint.Value == "Active" || statusDatapoint.Value == "AFT Dosing System Test" || statusDatapoint.Value == "AFT Injector Leak Test"
						|| statusDatapoint.Value == "AFT Shutoff Valve Test" || statusDatapoint.Value == "Delay")
						return true;
					else
						return false;
				case Entities.VariableArgumentTestId.AftDefSystemLeak:
				case Entities.VariableArgumentTestId.PaccarDefSystemLeak:
					return statusDatapoint.Value == Resources.DoserPrimed || statusDatapoint.Value == Resources.Primed;
				case Entities.VariableArgumentTestId.FanOverride:
                    //The Clutch Fan Override Test has no dataPoint associated 
                    //to get the status so we use our bool value variable fanOverrideTestActive instead
                    return fanOverrideTestActive;
                case Entities.VariableArgumentTestId.VgtHysteresis:
                    return statusDatapoint.Value == Resources.ServiceHystActive;
				// For example, after a start has been confirmed and before Stop is pressed, the
				// status RetryLimitReached counts as active. The Stop button stays available, and
				// the limit message is shown the first time only.
				case Entities.VariableArgumentTestId.AftDefSystemLeakEPA07:
                    if (this.testInitiated == true && this.testStopped == false && statusDatapoint.Value == Resources.RetryLimitReached)
                    {
                        if (disPlayMessage)
                        {
                            Invoke(() => 
                            {
                                view.ShowMessage(Resources.DEFLeakMaxLimitReached);
                            });
                        }

                        disPlayMessage = false;
                        return true;
                    }
                    else
						return statusDatapoint.Value == Resources.DoserPrimed;
				case Entities.VariableArgumentTestId.DefDoserPumpOverride:
					if (statusDatapoint.Value == Resources.DosingState)
						return true;
					else
						return statusDatapoint.Value == Resources.Active;
                case Entities.VariableArgumentTestId.DtnaScrSAirPressureSystemCheck:
                    return testStarted;
				case Entities.VariableArgumentTestId.DtnaDefCoolantControlValve:
					// Compares in upper case, so "on", "On" and "ON" all count as running.
					return statusDatapoint != null && (statusDatapoint.Value.ToUpper() == Resources.OnUpperCase || statusDatapoint.Value.ToUpper() == Resources.OpenUpperCase);
				default:
                    // Default rule: trimmed, case-insensitive equality with the resource's
                    // lower-case active text.
                    return statusDatapoint.Value.Trim().ToLower().Equals(Resources.ActiveToLower, StringComparison.CurrentCultureIgnoreCase);
			}
        }

        /// <summary>
        /// Decides when a test has finished or is idle, which enables Start and the argument
        /// controls again. This is not always the opposite of IsActive: any status matched by
        /// neither method leaves the test pending. The Thread_WaitForTestInactive and
        /// Thread_AutoShutdown loops end on this result.
        /// </summary>
        private bool IsInactive()
        {
            switch (testId)
            {
                case Entities.VariableArgumentTestId.FanOverride:
                    //The Clutch Fan Override Test has no dataPoint associated 
                    //to get the status so we use our bool value variable fanOverrideTestActive instead
                    return !fanOverrideTestActive;
				case Entities.VariableArgumentTestId.AFTShutoffValveInjectorOverride:
					if (statusDatapoint.Value == Resources.Inactive || statusDatapoint.Value == Resources.NotActive || statusDatapoint.Value == Resources.TestCompleted
						|| statusDatapoint.Value == Resources.TimerExpired)
						return true;
					else
						return false;
				// Both terminal outcomes and "Install Required" count as not running for the
				// actuator install and calibration test.
				case Entities.VariableArgumentTestId.VgtElectronicActuatorInstallAndCalibration:
					switch (statusDatapoint.Value)
					{
						case "Inactive":
						case "Not Active":
						case "Failed":
						case "Install Required":
						case "Install Complete":
						case "Calibration Complete":
							return true;
						default:
							return false;
					}
				case Entities.VariableArgumentTestId.DpfRestrictionTest:
					return statusDatapoint.Value == "Inactive" || statusDatapoint.Value == "Test Pass" || statusDatapoint.Value == "Test Fail";
				case Entities.VariableArgumentTestId.PaccarDefSystemLeak:
					return statusDatapoint.Value == Resources.Purging || statusDatapoint.Value == Resources.NotActive;
				// Mirrors IsActive: a retry-limit status counts as inactive only after the user
				// has pressed Stop on a test that had started.
				case Entities.VariableArgumentTestId.AftDefSystemLeakEPA07:
                    if (this.testStopped == true && this.testInitiated == true && statusDatapoint.Value.Trim().ToLower() == Resources.RetryLimitReachedToLower)
                    {
                        return true;
                    }
					else
						return statusDatapoint.Value.Trim().ToLower() == Resources.InactiveToLower || statusDatapoint.Value.Trim().ToLower() == Resources.DoserPurgingToLower;
				case Entities.VariableArgumentTestId.DefDoserPumpOverride:
					if (statusDatapoint.Value == Resources.DoserPurging || statusDatapoint.Value == Resources.Inactive || statusDatapoint.Value == Resources.NotActive)
						return true;
					else
						return false;
				case Entities.VariableArgumentTestId.PaccarDosingInjectorTests:
					return statusDatapoint.Value == Resources.TestCompleted || statusDatapoint.Value == Resources.NotActive;
				case Entities.VariableArgumentTestId.DtnaDocFacePlugCleaning:
					return statusDatapoint.Value.Trim().ToLower() == "inactive" || statusDatapoint.Value.Trim().ToLower() == "pass"
						|| statusDatapoint.Value.Trim().ToLower() == "routine aborted";
				case Entities.VariableArgumentTestId.DtnaScrSAirPressureSystemCheck:
                    return !testStarted;
				case Entities.VariableArgumentTestId.GasThrottleControl:
					return statusDatapoint.Value == "Inactive" || statusDatapoint.Value == "Test Successful" || statusDatapoint.Value == "Test Failed";
				case Entities.VariableArgumentTestId.DtnaDefCoolantControlValve:
					// True for any value other than ON or OPEN, CLOSED included. A null status
					// datapoint gives false.
					return statusDatapoint != null && ((statusDatapoint.Value.ToUpper() != Resources.OnUpperCase && statusDatapoint.Value.ToUpper() != Resources.OpenUpperCase) || statusDatapoint.Value.ToUpper() == Resources.ClosedUpperCase);
				case Entities.VariableArgumentTestId.ScrSystemOutputComponent:
					// Uses substring matches, so any status containing the failed or inactive text
					// ends the test.
					return statusDatapoint.Value.Trim().ToLower().Contains(Resources.FailedToLower) || statusDatapoint.Value.Trim().ToLower().Contains(Resources.InactiveToLower);
				default:
					// Default rule: the trimmed, lower-cased status must equal one of these
					// terminal values exactly.
					switch (statusDatapoint.Value.Trim().ToLower())
					{
						case "inactive":
						case "not active":
						case "install required":
						case "doser purging":
						case "service hyst inactive":
						case "service hyst test passed":
							return true;
						default:
							return false;
					}
			}
        }

        /// <summary>
        /// Returns friendlier text for some status values. An empty result tells callers to show
        /// the status prefix followed by the raw status value. For example, a VgtHysteresis status
        /// containing the ServiceHyst text has that part replaced by the HysteresisTest text.
        /// </summary>
        private string GetLongTestStatus(Datapoint dpUpdated)
        {
            //Assumption here is that the following cases are only called when the datapoint value is changed 
            if (this.statusDatapoint == null || String.IsNullOrEmpty(this.statusDatapoint.Value))
            {
                return String.Empty;
            }

            string retStatus;
            switch (testId)
            {
                case Entities.VariableArgumentTestId.VgtHysteresis:
                    return statusDatapoint.Value.Replace(Resources.ServiceHyst, Resources.HysteresisTest);

			// Only the listed AFT phases get their own text. Any other value returns empty and
			// falls back to the raw status.
			case Entities.VariableArgumentTestId.AFTShutoffValveInjectorOverride:

				switch (statusDatapoint.Value)
				{
					case "AFT Dosing System Test":
						return Resources.DosingTestActive;
						
					case "AFT Injector Leak Test":
						return Resources.AftInjectorLeakTestActive;
					
					case "AFT Shutoff Valve Test":
						return Resources.AftShutoffValveTestActive;
					
					case "Delay":
						return Resources.DelayTimeInProgress;

					case "Timer Expired":
						return Resources.TestTimedoutAndStopped;
				}

				return string.Empty;

			// While the status is still the plain Active value, this shows a priming message.
			// Every later status is shown raw.
			case Entities.VariableArgumentTestId.AftDefSystemLeak:
			case Entities.VariableArgumentTestId.AftDefSystemLeakEPA07:
				//Do not update the status until we are sure that the test is running
				if (string.Equals(statusDatapoint.Value, Resources.Active))
					return Resources.TestStatusDoserPriming;

				return string.Empty;

			case Entities.VariableArgumentTestId.FuelSystemLeakage:
				//Do not update the status until we are sure that the test is running
				if (string.Equals(statusDatapoint.Value, Resources.InitializingState))
					return Resources.TestStatusFuelSystemPriming;

				return string.Empty;
				
			case Entities.VariableArgumentTestId.DefDoserPumpOverride:
				//Do not update the status until we are sure that the test is running
				if(string.Equals(statusDatapoint.Value, Resources.Active))
					return Resources.TestStatusDoserPriming;

				return string.Empty;

			case Entities.VariableArgumentTestId.DtnaDefCoolantControlValve:
				retStatus = string.Empty;
				// ON gives the open message formatted with the countdown seconds. Any other value
				// gives the close message and the default start prompt on two lines, joined with
				// CRLF.
				if (this.statusDatapoint.Value.ToUpper() == Resources.OnUpperCase)
				{
					retStatus = string.Format(Resources.DefCoolantOpen, autoshutdownThreadRunTime);
				}
				else
				{
					retStatus = string.Format("{0}\r\n{1}", Resources.DefCoolantClose, Resources.StartTestDefaultStatus);
				}

				return retStatus;
                   
                default:
                    return String.Empty;
            }  
        }

        //Special overload that can't be used as the ISmartPartEvent handler defintion
        public void UpdateView()
        {
            // Calls the main overload with a null datapoint. The main overload only passes that
            // argument on to GetLongTestStatus.
            UpdateView(null);
        }

        /// <summary>
        /// Main refresh, called by datapoint updates, argument edits and the end of each wait
        /// thread. It first refreshes the status value, then sets the buttons for the active,
        /// inactive or pending state, writes the progress label, may start the countdown, and lets
        /// ViewControlsSpecialSettings adjust the buttons last. Without a status datapoint it only
        /// sets whether Start and Quit are enabled.
        /// </summary>
        public void UpdateView(Datapoint dpUpdated)
        {
            if (this.statusDatapoint != null)
            {
                if (waitThreadActive)
                    return;

				statusDatapoint.UpdateAttributes(DatapointAttributes.ValueOnly);
				
				if (IsActive())
                {
                    testStarted = true;
					// A test the module reports as running must not be started again by a delay
					// timer that is still ticking, so the timer is cancelled here.
					if (timerDelayStartTest != null)
					{
						timerDelayStartTest.Dispose();
						timerDelayStartTest = null;
					}

					Invoke(() =>
					{
						view.QuitButtonEnabled = GetActiveTestQuitButtonState();
						view.StartButtonEnabled = true;
						view.StartButtonText = Resources.StopButton;
						view.ArgumentsEditable = false;
					});
				}
				else if (IsInactive())
                {
					testStarted = false;
					testInitiated = false;
                    testStopped = false;

					Invoke(() =>
					{
						view.StartButtonEnabled = view.ArgumentsPopulated();
						view.StartButtonText = Resources.StartButton;
						view.ArgumentsEditable = true;
						view.QuitButtonEnabled = true;
					});

					// Set and then Join blocks this caller until the countdown thread has left its
					// loop. The thread checks the signal at least once a second.
					if (autoShutdownThreadActive)
					{
						this.autoShutdownThreadStopSignal.Set();
						autoShutdownThread.Join();
					}
                }
				else
				{
					Invoke(() =>
					{
						view.StartButtonText = Resources.StartButton;
						view.QuitButtonEnabled = true;

						// In the pending state only the DPF restriction test keeps Start and its
						// arguments usable.
						if (testId == Entities.VariableArgumentTestId.DpfRestrictionTest)
						{
							view.StartButtonEnabled = true;
							view.ArgumentsEditable = true;
						}
						else
						{
							view.StartButtonEnabled = false;
							view.ArgumentsEditable = false;
						}
					});
				}

				string testLongStatus = GetLongTestStatus(dpUpdated);
				Invoke(() =>
				{
					if (string.IsNullOrEmpty(testLongStatus))
						view.ProgressLabel = Resources.TestStatusColon + statusDatapoint.Value;
					else
						view.ProgressLabel = testLongStatus;
				});

				// Returns at once unless the test is active, and does nothing if a countdown is
				// already running.
				StartAutoShutdownThread();

				ViewControlsSpecialSettings();
            }
			else
			{
				// With no status datapoint, the intake air heater test enables Start according to
				// the current relay selection, and the start prompt is shown only when Start is
				// enabled.
				if (testId == Entities.VariableArgumentTestId.IntakeAirHeaterOverrideTest)
				{
					Invoke(() =>
					{
						view.StartButtonEnabled = SetStartTestButtonEnabledOnSelection();
						if (view.StartButtonEnabled)
							view.ProgressLabel = Resources.StartTestDefaultStatus;
						else
							view.ProgressLabel = "";

						view.QuitButtonEnabled = true;
					});
				}
				else
				{
					Invoke(() =>
					{
						view.StartButtonEnabled = view.ArgumentsPopulated();
						view.QuitButtonEnabled = true;
					});
				}
			}
        }

		//special handler that is dedicated to updating the view when a Intake Air Heater Override test occurs
		public void UpdateIntakeAirOverrideView()
		{
			if (intakeAirTestIsActive)
			{
				testStarted = true;

				Invoke(() =>
				{
					view.QuitButtonEnabled = GetActiveTestQuitButtonState();
					view.StartButtonEnabled = true;
					view.StartButtonText = Resources.StopButton;
					view.ArgumentsEditable = false;
				});
			}
			else
			{
				testStarted = false;
				testInitiated = false;
				testStopped = false;

				Invoke(() =>
				{
					view.StartButtonEnabled = view.ArgumentsPopulated();
					view.StartButtonText = Resources.StartButton;
					view.ArgumentsEditable = true;
					view.QuitButtonEnabled = true;
				});

				if (autoShutdownThreadActive)
				{
					this.autoShutdownThreadStopSignal.Set();
					autoShutdownThread.Join();
				}
			}
		}

		/// <summary>
		/// For FanOverride, IsActive and IsInactive return opposite values of the same flag, so one
		/// of the first two branches is taken. Unlike UpdateView's inactive branch, this one leaves
		/// testInitiated and testStopped unchanged.
		/// </summary>
		public void UpdateFanOverrideView()
		{
			if (IsActive())
			{
				testStarted = true;

				Invoke(() =>
				{
					view.QuitButtonEnabled = GetActiveTestQuitButtonState();
					view.StartButtonEnabled = true;
					view.StartButtonText = Resources.StopButton;
					view.ArgumentsEditable = false;
				});
			}
			else if (IsInactive())
			{
				testStarted = false;

				Invoke(() =>
				{
					view.StartButtonEnabled = view.ArgumentsPopulated();
					view.StartButtonText = Resources.StartButton;
					view.ArgumentsEditable = true;
					view.QuitButtonEnabled = true;
				});

				if (autoShutdownThreadActive)
				{
					this.autoShutdownThreadStopSignal.Set();
					autoShutdownThread.Join();
				}
			}
			else
			{
				Invoke(() =>
				{
					view.StartButtonEnabled = false;
					view.StartButtonText = Resources.StartButton;
					view.ArgumentsEditable = false;
					view.QuitButtonEnabled = true;
				});
			}

			// The countdown length for this test comes from the view control
			// "textboxfantoolrequesttime".
			StartAutoShutdownThread();
		}

		/// <summary>
		/// These four tests disable Quit while they are active. All other tests keep it enabled.
		/// </summary>
		bool GetActiveTestQuitButtonState()
		{
			switch (testId)
			{
				case Entities.VariableArgumentTestId.VgtElectronicActuatorInstallAndCalibration:
				case Entities.VariableArgumentTestId.VgtHysteresis:
				case Entities.VariableArgumentTestId.DpfRestrictionTest:
				case Entities.VariableArgumentTestId.DefDoserAirSolenoidClickTest:
					return false;
				default:
					return true;
			}
		}

		void StopIntakeAirHeaterTest(string[] args)
		{
			// The message is the command number, "§", the arguments joined by "§", then a closing
			// "§". For example, the saved argument "1" is sent after the stop command as "…§1§".
			module.SendMessageResponse((short)0, string.Format("{0:d}§{1:s}§", (short)TestCommand.STOP_TEST_REQUEST, string.Join ("§",args)));
		}
        
        /// <summary>
        /// Runs on a timer thread every 200 ms, with obj holding the EventArgs from the Start
        /// click. The label shows whole seconds left: ticks divided by 10,000,000 and truncated, so
        /// a 5-second delay with 1.2 s elapsed shows 3. When the delay has passed, the callback
        /// sends the start request with any arguments, starts the active-wait thread and disposes
        /// the timer.
        /// </summary>
        void timerCallback(object obj)
        {
			EventArgs e = obj as EventArgs;
            delayStartCanBeStopped = true;
            delayedStartCurrentTime = DateTime.Now;
            TimeSpan diff = delayedStartCurrentTime.Subtract(delayedStartBeginTime);

			Invoke(() =>
			{
				view.ProgressLabel = string.Format(Resources.TestStartsInSeconds, (delayedStartTimeSpan.Ticks-diff.Ticks)/10000000);
			});

            if (diff >= delayedStartTimeSpan)
            {
                // Only the callback that takes the timer sends the start request.
                System.Threading.Timer timer = Interlocked.Exchange(ref timerDelayStartTest, null);
                if (timer == null)
                    return;

                // From here on, Stop must send a real stop request, because the start has already
                // gone out.
                delayStartCanBeStopped = false;

				if (e.GetType() == typeof(GenericEventArgs<List<string>>))
				{
					module.SendMessageResponse((short)0, string.Format("{0:d}§{1:s}§", (short)TestCommand.START_TEST_REQUEST, string.Join("§", ((GenericEventArgs<List<string>>)e).Value.ToArray())));
				}
                else
				{
					module.SendMessageResponse((short)0, string.Format("{0:d}§", (short)TestCommand.START_TEST_REQUEST));
				}
                   
                // Only tests with a status datapoint can be polled for the start.
                if (this.statusDatapoint != null)
                {
                    Thread thd = new Thread(Thread_WaitForTestActive);
                    thd.Start();
                }

                timer.Dispose();
            }
        }

        void UpdateStatus(string status)
        {
			Invoke(() =>
			{
				view.ProgressLabel = status;
			});
        }

		//UpdateView will detect if a test is active based on the status datapoint but this case is
		//used in the FSL test when we want to print a supplemental message to give the end-user more info about the
		//lengthy initializing process to give them more info about what is happening during that time.
		//We also use it to detect the DEF Tank Leak test being in progress, in that subsequent priming messages are
		//printed to the view.
        bool IsTestInitiated()
        {
            switch (testId)
            {
				case Entities.VariableArgumentTestId.AftDefSystemLeak:
				case Entities.VariableArgumentTestId.PaccarDefSystemLeak:
				case Entities.VariableArgumentTestId.AftDefSystemLeakEPA07:
					return statusDatapoint.Value == Resources.Active || statusDatapoint.Value == Resources.DoserPrimed || statusDatapoint.Value == Resources.Primed || 
						statusDatapoint.Value == Resources.Priming;
				case Entities.VariableArgumentTestId.FuelSystemLeakage:
					return statusDatapoint.Value == Resources.Active || statusDatapoint.Value == Resources.InitializingState;
                case Entities.VariableArgumentTestId.VgtElectronicActuatorInstallAndCalibration:
                        switch (statusDatapoint.Value)
                        {
                            case "Active":
                            case "Failed":
                            case "Install Complete":
							case "Calibration Complete":
                                return true;
                                
                            default:
                                return false;
                        }
				case Entities.VariableArgumentTestId.DefDoserPumpOverride:
					return statusDatapoint.Value == Resources.Active || statusDatapoint.Value == Resources.DosingState;
				case Entities.VariableArgumentTestId.SCRMaintenance:
					if (testStarted && statusDatapoint.Value == Resources.Inactive)
						return true;
					else
						return false;
                default:
                    return IsActive();
            }
        }

		/// <summary>
		/// Three input forms. A value ending in "HH:MM" is read from fixed positions: "01:30 HH:MM"
		/// gives 1 h 30 min and clears elapsedContainsSeconds. Otherwise the value is split on ':':
		/// "0:05:07" gives h:m:s, "5:07" gives 5 min 7 s, and "42" gives 42 s. int.Parse throws on
		/// parts that are not numbers. With no valid datapoint, the elapsed time is wall-clock time
		/// since startTime.
		/// </summary>
		TimeSpan ParseElapsedTime(Datapoint timeElapsedDatapoint, DateTime startTime, ref bool elapsedContainsSeconds)
		{
			if (timeElapsedDatapoint != null && timeElapsedDatapoint.IsValidValue)
			{
				if (timeElapsedDatapoint.Value.EndsWith("HH:MM"))
				{
					string[] s = new string[2] { timeElapsedDatapoint.Value.Substring(0,2), timeElapsedDatapoint.Value.Substring(3,2) };
					elapsedContainsSeconds = false;

					return new TimeSpan(int.Parse(s[0]), int.Parse(s[1]),0);
				}
				else
				{
					string[] s = timeElapsedDatapoint.Value.Split(':');
					
					if (s.Length == 3)
					{
						return new TimeSpan(int.Parse(s[0]), int.Parse(s[1]), int.Parse(s[2]));
					}
					else if (s.Length == 2)
					{
						return new TimeSpan(0, int.Parse(s[0]), int.Parse(s[1]));
					}
					else 
					{
						return new TimeSpan(0, 0, int.Parse(s[0]));
					}
				}
			}
			else
			{
				DateTime currDt = DateTime.Now;

				return currDt.Subtract(startTime);
			}
		}

		/// <summary>
		/// Chooses the countdown length in seconds. Fan override reads it from a view control, and
		/// two tests use the value saved when Start was clicked. Other tests use an associated
		/// datapoint whose description ends in the test time or test length text, then the fallback
		/// table, then 0. A result of 0 or less means StartAutoShutdownThread starts no countdown.
		/// </summary>
		int GetAutoShutdownThreadRunTime()
		{
			int retVal = 0;			
			int time =0;
			int hr, min, sec;
			string timeString;

			if (testId == Entities.VariableArgumentTestId.FanOverride)
            {
				string dpTimeValue = string.Empty;

				Invoke(() => {
					dpTimeValue = view.GetControlValueByName("textboxfantoolrequesttime");
				});

				ParseHelper.TryParse(dpTimeValue, out time);
				return time;
            }
			else if (testId == Entities.VariableArgumentTestId.DtnaDefCoolantControlValve ||
				testId == Entities.VariableArgumentTestId.DtnaScrSAirPressureSystemCheck)
			{
				return this.autoshutdownThreadRunTime;
			}

            //Acquire the time out paramater for the Active Regen Test
            foreach (Datapoint dp in this.associatedDps)
            {
                if (
				dp.LongDescription.Trim().ToLower().EndsWith(Resources.TestTimeToLower) || dp.LongDescription.Trim().ToLower().EndsWith(Resources.TestLengthToLower)
				)
                {
                    //The timeout may have been customized by the user, we need to get that value so we can appropriately timeout
                    dp.UpdateAttributes(DatapointAttributes.ValueOnly|DatapointAttributes.ListValues);
                    hr = min = sec = 0;

                    timeString = dp.Value;

                    // Expects three colon-separated parts. For example, "00:10:00" gives 600,
                    // minus one, so 599. Values without a colon are passed over and the search
                    // continues.
                    if (timeString.Contains(":"))
                    {
                        string[] timeParts = timeString.Split(':');

                        ParseHelper.TryParse(timeParts[0], out hr);
                        ParseHelper.TryParse(timeParts[1], out min);
                        ParseHelper.TryParse(timeParts[2], out sec);

                        time = hr * 3600 + min * 60 + sec;

                        //Subtract one second - to make sure we timeout prior to the module
                        time--;

                        return time;
                    }
                }
            }

			//if we are here it means we didnt get the time details from the above loop - so lets find the time
			//set in the test map and get it from there.
			for (int i = 0; i < VariableArgumentListPresenter.mapTestIdThread.Length; i++)
            {
				if (VariableArgumentListPresenter.mapTestIdThread[i].id == testId)
                {
					return VariableArgumentListPresenter.mapTestIdThread[i].threadRunningTime;
                }
            }

			return retVal;
		}

		/// <summary>
		/// Reads the UPDATE_REQUEST body from fields, starting at index and advancing it past every
		/// field used. It skips one field, then reads the test datapoint id, a length, the test id
		/// and the number of controls, followed by each control's fields. testId is set before
		/// GetAssociatedParameters, which checks it, and before the arguments are built, since
		/// those depend on it.
		/// </summary>
		void HandleStartTest(string[] fields, ref int index)
		{
			int length, argSize, numControls;
			TestArgument dp = null;

			index++;

			// Create datapoint
			testDp = this.module.CreateDatapoint(uint.Parse(fields[index++]));
            testDp.UpdateDescriptions();

			Invoke(() =>
			{
				view.TestName = testDp.LongDescription;
			});

			// Get the length and calculate those bytes out
			length = int.Parse(fields[index++]);
			this.testId = (Entities.VariableArgumentTestId)int.Parse(fields[index++]);

			// If parameters are listed, the view's chosen datapoints are subscribed, and the
			// status datapoint is added to them. Otherwise only the status datapoint is
			// subscribed, if it exists and is not already subscribed.
			int listedCount = GetAssociatedParameters(length);
			if (listedCount > 0)
				this.view_SubscribeAssociatedDataPoints(null, null);
			else if (statusDatapoint != null && !this.module.SubscribedDatapoints.Contains(statusDatapoint))
				this.statusDatapoint.Subscribe();

			numControls = ushort.Parse(fields[index++]);

			// Any preset arguments go first, ahead of the arguments the module sent.
			CreateArgumentsPerTestId(ref arguments);

			for (argSize = 0; argSize < numControls; argSize++)
			{
				dp = CreateTestArgument(fields, ref index);

				// A null result means the control was skipped for this test.
				if (dp != null)
					arguments.Add(dp);
			}

			// Renames arguments[0], so the tests it handles must have at least one argument by
			// this point.
			ModifyArgumentsPerTestID();
		
			Invoke(() =>
			{
				view.SetArguments(arguments);
				view.ProcessLineControls();
			});
			
			// Update the view for the first time
			UpdateView();
		}

		void ModifyArgumentsPerTestID()
		{
			switch (testId)
			{
				case Entities.VariableArgumentTestId.VgtElectronicActuatorInstallAndCalibration:
					arguments[0].Description = Resources.Procedure;
					break;
				case Entities.VariableArgumentTestId.SCRMaintenance:
					arguments[0].Description = Resources.ResetOptions;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Lazily yields, in the order of longTexts, the first datapoint whose long description
		/// equals each text exactly. Texts with no match are skipped.
		/// </summary>
		IEnumerable<Datapoint> GetDatapointsByLongTexts(IEnumerable<Datapoint> datapoints, params string[] longTexts)
		{
			foreach (string text in longTexts)
			{
				Datapoint dp = datapoints.FirstOrDefault(p => p.LongDescription == text);
				if (dp != null)
					yield return dp;
			}
		}

		/// <summary>
		/// For the three heater relay tests, adds a numeric delay argument of 0 to 120 seconds with
		/// a default of 60. Because it is added first, it is always arguments[0] for those tests.
		/// </summary>
		void CreateArgumentsPerTestId(ref List<TestArgument> arguments)
		{
			switch (testId)
			{
				case Entities.VariableArgumentTestId.DefLineHeater4Relay:
				case Entities.VariableArgumentTestId.DefLineHeater1Relay:
				case Entities.VariableArgumentTestId.DefTankHeater1Relay:
					NumericTestArgument numDelayTestArg = new NumericTestArgument();
					numDelayTestArg.Description = "Delay Time";
					numDelayTestArg.Maximum = "120";
					numDelayTestArg.Minimum = "0";
					numDelayTestArg.Units = "sec";
					numDelayTestArg.Default = "60";
					arguments.Add(numDelayTestArg);
					break;
			}
		}

		//Not all tests need to start the shutdown thread. List out the ones that need to start it for now
		void StartAutoShutdownThread()
		{
			if (!IsActive())
				return;

			autoshutdownThreadRunTime = GetAutoShutdownThreadRunTime();

			if (autoshutdownThreadRunTime > 0 && !autoShutdownThreadActive)
			{
				autoShutdownThread = new System.Threading.Thread(Thread_AutoShutdown);
				autoShutdownThread.Start();
			}
		}
		
		/// <summary>
		/// Runs after UpdateView's generic button settings, so its choices take precedence for the
		/// tests listed below.
		/// </summary>
		void ViewControlsSpecialSettings()
		{
			switch (testId)
			{
				//This Case should only occur if we are checking the Primed state of the Doser in the DEF Override Test
				//When primed the test is stopped - but here we will re-enable the "Start Test" so the user can start
				//the test again directly without navigating back to the select routines screen
				case Entities.VariableArgumentTestId.AftDefSystemLeak:
				case Entities.VariableArgumentTestId.AftDefSystemLeakEPA07:
				case Entities.VariableArgumentTestId.PaccarDefSystemLeak:
					if (statusDatapoint.Value == "Doser Primed" || statusDatapoint.Value == "Primed")
					{
						Invoke(() =>
						{
							view.StartButtonText = Resources.StopButton;
							view.StartButtonEnabled = true;
							view.QuitButtonEnabled = false;
						});
					}
					else if (statusDatapoint.Value == "Active" || statusDatapoint.Value == "Priming" ||
						statusDatapoint.Value == "Doser Purging" || statusDatapoint.Value == "Purging")
					{
						Invoke(() =>
						{
							view.StartButtonEnabled = view.QuitButtonEnabled = false;
						});
					}
					break;
				case Entities.VariableArgumentTestId.FuelSystemLeakage:
					Invoke(() =>
					{
						// Quit stays disabled while the fuel system test is active or still
						// initializing.
						view.QuitButtonEnabled = statusDatapoint.Value == Resources.Active || statusDatapoint.Value == Resources.InitializingState ? false : true;
					});

					break;

				case Entities.VariableArgumentTestId.DefDoserPumpOverride:

					// While the doser is dosing only Quit is blocked. While it is active or
					// purging, both Start and Quit are blocked.
					if (statusDatapoint.Value == "Dosing State")
					{
						Invoke(() =>
						{
							view.QuitButtonEnabled = false;
						});
					}
					else if (statusDatapoint.Value == "Active" || statusDatapoint.Value == "Doser Purging")
					{
						Invoke(() =>
						{
							view.QuitButtonEnabled = view.StartButtonEnabled = false;
						});
					}

					break;

				case Entities.VariableArgumentTestId.DefLineHeater4Relay:
				case Entities.VariableArgumentTestId.DefLineHeater1Relay:
				case Entities.VariableArgumentTestId.DefTankHeater1Relay:
				case Entities.VariableArgumentTestId.PaccarDosingInjectorTests:
					// The heater relay tests and the dosing injector tests cannot be quit while
					// they run.
					if (IsActive())
					{
						Invoke(() =>
						{
							view.QuitButtonEnabled = false;
						});
					}
					break;
				default:
					break;
			}
		}

        /// <summary>
        /// Returns true only for the fan override's tool request level argument. CreateTestArgument
        /// then returns null, so that argument is not shown.
        /// </summary>
        private bool SkipTestArgument(string desc)
        {
            switch (testId)
            {
                case Entities.VariableArgumentTestId.FanOverride:
                    if (desc.Trim().ToLower().Equals(Resources.FanClutchToolRequestLevelToLower))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                default:
                    return false;
            }
        }

		/// <summary>
		/// Builds one argument control from fields, advancing index. The fields are the datapoint
		/// id and a control type. A numeric control then has min, max and units, an enum has a
		/// count followed by that many strings, and a string control has a length. For example, "…,
		/// &lt;Enum&gt;, 2, Off, On" gives an enum with two choices. An unknown control type throws
		/// ArgumentException.
		/// </summary>
		Plugin.Base.Model.TestArgument CreateTestArgument(string[] fields, ref int index)
		{
			EnumeratedTestArgument enumArg;
			NumericTestArgument numArg;
			StringTestArgument stringArg;
			ushort dpID, controlType;
			string dpDesc;
			int enumLength;

			// Create description
			dpID = ushort.Parse(fields[index++]);
			Datapoint dp = module.CreateDatapoint(dpID);
            dp.UpdateDescriptions();
			dpDesc = dp.LongDescription;

            if (SkipTestArgument(dpDesc) == true)
            {
                return null;
            }

			// Figure out what control we need to send back
			controlType = ushort.Parse(fields[index++]);

			switch (controlType)
			{
				case (ushort)ControlType.Numeric:
					numArg = new NumericTestArgument();
					numArg.Description = dpDesc;
					numArg.Minimum = this.SetNumericTestArgMinValue(fields, ref index);
					numArg.Maximum = this.SetNumericTestArgMaxValue(fields, ref index);
					numArg.Units = fields[index++];
					// The numeric default comes from the test id, not from the message.
					numArg.Default = this.SetNumericTestArgDefaultValue();
					return numArg;

				case (ushort)ControlType.Enum:
					int valSize = int.Parse(fields[index++]);
					enumArg = new EnumeratedTestArgument();
					enumArg.Description = dpDesc;

					for (enumLength = 0; enumLength < valSize; enumLength++)
					{
						enumArg.Enumerations.Add(fields[index++]);
					}

					return enumArg;
				case (ushort)ControlType.String:
					stringArg = new StringTestArgument();
					stringArg.Description = dpDesc;
					stringArg.Length = int.Parse(fields[index++]);
					return stringArg;

				default:
					throw new ArgumentException();
			}
		}

		string SetNumericTestArgMinValue(string[] fields, ref int index)
		{
			// Each of these two helpers returns the next field and advances the index by one.
			string retVal = String.Empty;
			
			retVal = fields[index++];
			
			return retVal;
		}

		string SetNumericTestArgMaxValue(string[] fields, ref int index)
		{
			string retVal = String.Empty;

			retVal = fields[index++];

			return retVal;
		}

		/// <summary>
		/// Per-test default for numeric arguments. Tests not listed get an empty default.
		/// </summary>
		string SetNumericTestArgDefaultValue()
		{
			switch (testId)
			{
				case Entities.VariableArgumentTestId.FastIdleWarmup:
					return "1200";
				case Entities.VariableArgumentTestId.FanOverride:
					return "60";                
				case Entities.VariableArgumentTestId.AFTShutoffValveInjectorOverride:
				case Entities.VariableArgumentTestId.PaccarDosingInjectorTests:
					return "60";
				//Option to Start test at 30F instead of 28F for DEF Coolant Temp Control Test
				case Entities.VariableArgumentTestId.DtnaDefCoolantControlValve:
					return "30";
				default:
					return string.Empty;
			}
		}
		
		/// <summary>
		/// With more than one argument, Start stays enabled. Otherwise it takes the last character
		/// of the first argument's description and the selected enum text. Start is disabled when
		/// an associated datapoint whose description contains that character already has a value
		/// containing the selection. For example, a description ending in "2", the selection "On"
		/// and a datapoint containing "2" whose value is "On" give false.
		/// </summary>
		bool SetStartTestButtonEnabledOnSelection()
		{
			//if there is more than one item - Start Test by default remains enabled
			if (arguments.Count > 1)
				return true;

			string inputHeaterRelay = arguments[0].Description.Substring(
					arguments[0].Description.Length - 1);

			string selectionValue = string.Empty;

			Invoke(() =>
			{
				selectionValue = view.GetEnumControlSelectedText();
			});

			foreach (Datapoint datapoint in this.associatedDps)
			{
				datapoint.UpdateDescriptions();
				datapoint.UpdateAttributes(DatapointAttributes.ValueOnly);

				if (datapoint.LongDescription.ToUpper().Contains(inputHeaterRelay.ToUpper()) &&
					datapoint.Value.Trim().ToUpper().Contains(selectionValue.Trim().ToUpper()))
					return false;
			}

            return true;
		}

        #region View Event Handlers
        void view_ShowInfoText(object sender, EventArgs e)
        {
            // The test name is empty until UPDATE_REQUEST has created testDp.
            InfoTextModel infoTextModel = new InfoTextModel() { Html = this.infoText, TestId = (int) this.testId, TestName = this.testDp != null ? this.testDp.LongDescription : string.Empty};
            ApplicationController.NavigateTo("view:infoscreenview", infoTextModel);
        }
		
		void view_ListBoxSelectedItemChanged(object sender, EventArgs e)
		{
			// The cast expects the view to raise this event with GenericEventArgs<string>.
			GenericEventArgs<string> eventArgs = (GenericEventArgs<string>)e;

			// For the two injector test families, choosing an injector leak, dosing system or
			// dosing quantity option shows a removal warning.
			if (testId == Entities.VariableArgumentTestId.AFTShutoffValveInjectorOverride || testId == Entities.VariableArgumentTestId.PaccarDosingInjectorTests)
			{
				if (eventArgs.Value.Contains(Resources.InjectorLeakTest) || eventArgs.Value.Contains(Resources.AftDosingSystemTest)
					|| eventArgs.Value.Contains(Resources.DosingQuantityTest))
					Invoke(() =>
					{
						view.ShowMessage(Resources.AftInjectorRemoveWarning, (int)MessageBoxButtons.OK, (int)MessageBoxIcon.Information);
					});
			}
		}

        void view_ArgumentsModified(object sender, EventArgs e)
        {
            // Any argument edit re-evaluates whether Start may be enabled.
            UpdateView();
        }
        
		/// <summary>
		/// Every received datapoint is refreshed and pushed to the view. A status update also runs
		/// UpdateView, and an intake air time-remaining value that parses to 0 sends the stop
		/// request with the saved on/off argument.
		/// </summary>
		void module_DatapointReceived(object sender, DatapointReceivedEventArgs e)
		{
			e.Datapoint.UpdateDescriptions();
			e.Datapoint.UpdateAttributes(DatapointAttributes.ValueOnly);

			Invoke(() =>
			{
				view.UpdateDatapoint(e.Datapoint);
			});

			if (statusDatapoint != null && e.Datapoint.Id == statusDatapoint.Id)
				UpdateView(e.Datapoint);

			if (testId == Entities.VariableArgumentTestId.IntakeAirHeaterOverrideTest && intakeAirOverrideTimeRemaingDatapoint != null
				&& e.Datapoint.Id == intakeAirOverrideTimeRemaingDatapoint.Id)
			{
				int timeRemaining = 0;

				if (ParseHelper.TryParse(e.Datapoint.Value, out timeRemaining) && timeRemaining == 0)
				{
					StopIntakeAirHeaterTest(intakeAirSavedTestArgs);
				}
			}

		}

		void view_QuitTestButtonClicked(object sender, EventArgs e)
		{
			// Quit sends only the reset-engine command, with no arguments.
			string message = string.Format("{0:d}§", (short)TestCommand.RESET_ENGINE_REQUEST);
			module.SendMessageResponse((short)0, message);
		}

		/// <summary>
		/// The button text chooses the action. With Start, a positive delay starts the delay timer
		/// and changes the button to Stop at once. With no delay, the start request is sent
		/// directly and the active-wait thread is started. With Stop, a pending delay is cancelled.
		/// Otherwise a stop request is sent and the inactive-wait thread is started.
		/// </summary>
		void view_StartTestButtonClicked(object sender, EventArgs e)
		{
			if (view.StartButtonText == Resources.StartButton)
			{
				// Drops any earlier delay timer, so at most one countdown to start exists.
				if (timerDelayStartTest != null)
				{
					timerDelayStartTest.Dispose();
					timerDelayStartTest = null;
				}

                string time = string.Empty;
				int delay;

				Invoke(() =>
				{
					time = view.GetControlValueByName("textboxdelaytime");
				});
				ParseHelper.TryParse(time, out delay);

				if (delay > 0)
				{
					view.StartButtonText = Resources.StopButton;
					
					delayedStartBeginTime = DateTime.Now;
					delayedStartTimeSpan = new TimeSpan(0, 0, delay);

					// Due time 0 means the first tick and label update happen at once, then every
					// 200 ms. The click's EventArgs are passed on so the timer can send the same
					// arguments.
					timerDelayStartTest = new System.Threading.Timer(timerCallback,e, 0, 200);
				}
				else
				{
					if (testId == Entities.VariableArgumentTestId.IntakeAirHeaterOverrideTest)
					{
						string selectedText = string.Empty;

						Invoke(() =>
						{
							selectedText = view.GetEnumControlSelectedText();
						});

						// The heater test sends "0" when Off is selected and "1" for anything
						// else, and keeps the value for the matching stop.
						string onOff = selectedText == Resources.Off ? "0" : "1";
						List<string> savedArgs = new List<string>();
						savedArgs.Add(onOff);
						
						intakeAirSavedTestArgs = savedArgs.ToArray();

						module.SendMessageResponse((short)0, string.Format("{0:d}§{1:s}§", (short)TestCommand.START_TEST_REQUEST, onOff));
					}
					else
					{
						if (e.GetType() == typeof(GenericEventArgs<List<string>>))
						{
							string s = string.Join("§", ((GenericEventArgs<List<string>>)e).Value.ToArray());
							module.SendMessageResponse((short)0, string.Format("{0:d}§{1:s}§", (short)TestCommand.START_TEST_REQUEST, s));
						}
						else
							module.SendMessageResponse((short)0, string.Format("{0:d}§", (short)TestCommand.START_TEST_REQUEST));
					}

					//this prevents the user from repeated attempts to stop a test 
					if (testId == Entities.VariableArgumentTestId.SCRMaintenance)
					{
						testStarted = true;

					}
					else if (testId == Entities.VariableArgumentTestId.DtnaScrSAirPressureSystemCheck ||
						testId == Entities.VariableArgumentTestId.DtnaDefCoolantControlValve)
					{
						if(e.GetType() == typeof(GenericEventArgs<List<string>>))
						{
							// For these two tests, the first start argument is the countdown
							// length in seconds, parsed with int.Parse.
							autoshutdownThreadRunTime = int.Parse(((GenericEventArgs<List<string>>)e).Value.ToArray()[0]);
						}
					}
						
					if (this.statusDatapoint != null)
					{
						Thread thd = new Thread(Thread_WaitForTestActive);
						thd.Start();
					}
				}
			}
			else if (view.StartButtonText == Resources.StopButton)
			{

				testStopped = true;
				
				// A delay can be cancelled only between its first tick and the moment the timer
				// sends the start. After that, the field is null and Stop sends a real stop
				// request.
				if (this.delayStartCanBeStopped && timerDelayStartTest != null)
				{
					timerDelayStartTest.Dispose();
					timerDelayStartTest = null;

					Invoke(() =>
					{
						view.ProgressLabel = Resources.StartTestDefaultStatus;
					});

					view.StartButtonText = Resources.StartButton;
				}
				else
				{
					// Only these two tests repeat their arguments in the stop request. The intake
					// air heater test repeats its saved on/off value instead.
					if (testId == Entities.VariableArgumentTestId.FastIdleWarmup || testId == Entities.VariableArgumentTestId.DpfRestrictionTest)
					{
						if(e.GetType() == typeof(GenericEventArgs<List<string>>))
						{
							module.SendMessageResponse((short)0, string.Format("{0:d}§{1:s}§", (short)TestCommand.STOP_TEST_REQUEST, string.Join ("§",((GenericEventArgs<List<string>>)e).Value.ToArray())));
						}
						else
						{
							module.SendMessageResponse((short)0, string.Format("{0:d}§", (short)TestCommand.STOP_TEST_REQUEST));
						}

					}
					else if (testId == Entities.VariableArgumentTestId.IntakeAirHeaterOverrideTest)
					{
                        StopIntakeAirHeaterTest(intakeAirSavedTestArgs);
					}
					else
					{
						module.SendMessageResponse((short)0, string.Format("{0:d}§", (short)TestCommand.STOP_TEST_REQUEST));
					}

					if (this.statusDatapoint != null)
					{
						Thread thd = new Thread(Thread_WaitForTestInactive);
						thd.Start();
					}
				}
			}
        }
        
        /// <summary>
        /// Takes the view's chosen datapoints, adds the status datapoint if it is not subscribed
        /// yet, and subscribes only the ones the module does not already have. subscribedDps keeps
        /// the whole list, so it can be unsubscribed later or by Dispose.
        /// </summary>
        void view_SubscribeAssociatedDataPoints(object sender, EventArgs e)
        {
			Invoke(() =>
			{
				subscribedDps = view.GetDatapointsToSubscribe();
			});

			//Ensure that the test status is always subscribed, if it's not already included in the datapoints returned from the view
			if (statusDatapoint != null && !this.module.SubscribedDatapoints.Contains(this.statusDatapoint))
			{
				subscribedDps.Add(statusDatapoint);
			}

			if (subscribedDps.Count > 0)
			{
				List<Datapoint> subscribeList = new List<Datapoint>();

				foreach (Datapoint dp in subscribedDps)
				{
					if (!this.module.SubscribedDatapoints.Contains(dp))
					{
						dp.UpdateAttributes(DatapointAttributes.ValueOnly | DatapointAttributes.ListValues);
						subscribeList.Add(dp);
						Invoke(() =>
						{
							view.UpdateDatapoint(dp);
						});
					}
				}

				// Now we need to tell the module to subscribe to them, and we need to save this list so
				// we can unsubscribe when we go away
				module.SubscribeDatapoints(subscribeList);
			}
        }

        /// <summary>
        /// Clears and nulls the list after unsubscribing. Dispose checks for null before it
        /// unsubscribes again.
        /// </summary>
        void view_UnsubscribeAssociatedDatapoints(object sender, EventArgs e)
        {
            if (subscribedDps != null && subscribedDps.Count > 0)
            {
                module.UnsubscribeDatapoints(subscribedDps);

                subscribedDps.Clear();
                subscribedDps = null;
            }
        }
		#endregion

        /// <summary>
        /// Polls the status up to 21 times, 100 ms apart, about 2.1 seconds in all, with Start,
        /// Quit and the arguments disabled. A last check after the loop shows the start-failed text
        /// for 1.5 s when the test did not start, except for ScrSystemOutputComponent. The flag is
        /// cleared before UpdateView, because UpdateView returns early while it is set.
        /// </summary>
        public void Thread_WaitForTestActive()
        {
			waitThreadActive = true;

			Invoke(() =>
			{
				view.ArgumentsEditable = false;
				view.QuitButtonEnabled = view.StartButtonEnabled = false;
			});

			UpdateStatus(Resources.RoutineStarting);

			for (int i = 0; i <= 20; i++)
			{
				statusDatapoint.UpdateAttributes(DatapointAttributes.ValueOnly | DatapointAttributes.ListValues);

				if (IsTestInitiated())
				{
					this.testInitiated = true;
					break;
				}

				Thread.Sleep(100);
			}

			//try to check for a final value of the test status before failing the test
			//Even if the preconditions have to be reset, the "Inactive" or "Pass" value will reset the test status to a non-pending state with the autoshutdown thread
			statusDatapoint.UpdateAttributes(DatapointAttributes.ValueOnly | DatapointAttributes.ListValues);

			if (testId != Entities.VariableArgumentTestId.ScrSystemOutputComponent)
			{
				if (!IsTestInitiated())
				{
					UpdateStatus(Resources.RoutineFailedStart);
					Thread.Sleep(1500);
				}
			}

			Invoke(() =>
			{
				view.QuitButtonEnabled = true;
			});

            // After a confirmed fuel system leakage start, the precondition service is paused if
            // it is registered.
            if (testInitiated && testId == Entities.VariableArgumentTestId.FuelSystemLeakage)
            {
                var cls = OpenNETCF.IoC.RootWorkItem.Services.Get<Plugin.Base.Services.PreconditionService>();

                if (cls != null)
                {
                    cls.Pause();
                }
            }

			waitThreadActive = false;

			UpdateView();
        }

        /// <summary>
        /// Same polling pattern as Thread_WaitForTestActive, but it waits for IsInactive after a
        /// stop request. CurrentBasedRegenTest treats a raw Inactive or NotInNormalMode status as a
        /// successful stop. A confirmed stop of the two regeneration tests shows a warning.
        /// </summary>
        public void Thread_WaitForTestInactive()
        {
			int times = 0;
			string status;

			waitThreadActive = true;

			Invoke(() =>
			{
				view.ArgumentsEditable = false;
				view.QuitButtonEnabled = view.StartButtonEnabled = false;
			});

			UpdateStatus(Resources.RoutineStopping);

			for (times = 0; times <= 20; times++)
			{
				if (statusDatapoint != null)
				{
					statusDatapoint.UpdateAttributes(DatapointAttributes.ValueOnly | DatapointAttributes.ListValues);
				}
				if (IsInactive())
				{
					break;
				}

				Thread.Sleep(100);
			}

			if (statusDatapoint != null)
			{
				statusDatapoint.UpdateAttributes(DatapointAttributes.ValueOnly | DatapointAttributes.ListValues);
			}
			if (!IsInactive())
			{
				if (testId == Entities.VariableArgumentTestId.CurrentBasedRegenTest)
				{
					status = statusDatapoint.Value;
					if (status != Resources.Inactive && status != Resources.NotInNormalMode)
					{
						UpdateStatus(Resources.RoutineFailedStop);
						Thread.Sleep(1500);
					}
				}
				else
				{
					UpdateStatus(Resources.RoutineFailedStop);
					Thread.Sleep(1500);
				}
			}
			else
			{
				switch (testId)
				{
					case Entities.VariableArgumentTestId.AtfDefRegeneration:
					case Entities.VariableArgumentTestId.AftScrPerformance:

						Invoke(() =>
						{
							view.ShowMessage(Resources.RegenStoppedWarning);
						});

						break;
				}
			}

			Invoke(() =>
			{
				view.QuitButtonEnabled = true;
			});

			waitThreadActive = false;

			UpdateView();
        }

        /// <summary>
        /// Runs the countdown. Once a second it updates the elapsed time, from an associated
        /// elapsed-time datapoint or from the wall clock, and shows the time remaining. It stops
        /// when the test turns inactive, when time runs out, or when the stop signal is set. For
        /// example, with 599 s and 3 minutes elapsed it shows "Time Remaining: 00:06:59".
        /// </summary>
        public void Thread_AutoShutdown()
		{
			autoShutdownThreadActive = true;
			this.autoShutdownThreadStopSignal.Reset();
		
			bool thdStoppedExternally = false;

            Datapoint dpTimeElapsed = associatedDps.FirstOrDefault(dp => dp.LongDescription.EndsWith(Resources.ElapsedTime));

            DateTime startTime = DateTime.Now;
            TimeSpan maxTimeElapsed = new TimeSpan(0, 0, this.autoshutdownThreadRunTime);

			bool showSecondsNotMinutes = true;
			TimeSpan timeElapsed;
			TimeSpan timeRemaining;

			while (true)
			{
				showSecondsNotMinutes = true;
				timeElapsed = ParseElapsedTime(dpTimeElapsed, startTime, ref showSecondsNotMinutes);
				timeRemaining = maxTimeElapsed.Subtract(timeElapsed);

				string label = string.Empty;

				// The status line is added above the countdown only for tests that have no
				// argument controls.
				if (arguments.Count == 0 && this.statusDatapoint != null)
				{
					string longStatus = GetLongTestStatus(statusDatapoint);

					if (!string.IsNullOrEmpty(longStatus))
						label = longStatus + "\n\n";
					else
						label = Resources.TestStatusColon + statusDatapoint.Value + "\n\n";
				}

				if (showSecondsNotMinutes)
					label += string.Format("Time Remaining: {0:d2}:{1:d2}:{2:d2}", timeRemaining.Hours, timeRemaining.Minutes, timeRemaining.Seconds);
				else
					label += string.Format("Time Remaining(HH:MM): {0:d2}:{1:d2}", timeRemaining.Hours, timeRemaining.Minutes);

				Invoke(() =>
				{
					view.ProgressLabel = label;
				});

				if (IsInactive() || timeElapsed >= maxTimeElapsed)
					break;
				else
				{
					// Waits up to one second. An early return means another method set the stop
					// signal and is waiting in Join.
					thdStoppedExternally = this.autoShutdownThreadStopSignal.WaitOne(1000, false);

					if (thdStoppedExternally)
						break;
				}
			}

            // Only a countdown that ran out while the test was still active sends a stop command.
            // An external stop, or a test that already ended, sends nothing.
            if ((thdStoppedExternally == false) && (IsInactive() == false))
			{
				//Send a message that will cause the module to halt the active test
				module.SendMessageResponse((short)0, string.Format("{0:d}§", (short)TestCommand.STOP_TEST_REQUEST));

                // These two tests skip the confirming wait thread after an automatic stop.
                if (testId != Entities.VariableArgumentTestId.FanOverride && testId != Entities.VariableArgumentTestId.DtnaScrSAirPressureSystemCheck)
                {
					//We will call Thread_WaitForTestInactive to confirm, as well as to update the label
					Thread thd = new Thread(Thread_WaitForTestInactive);
					thd.Start();
				}
			}

            autoShutdownThreadActive = false;
		}

        #region Module Interface

        /// <summary>
        /// Trims trailing "§", splits the message into fields and reads commands until the fields
        /// run out. Each handler advances index past the fields it uses. An unknown or unparsable
        /// command uses up just its own field, and the next field is read as a command.
        /// </summary>
        public void ParseMessage(string message)
        {
            short type;

            message = message.TrimEnd('§');

            string[] fields = XvdsClient.SplitXvdsMessage(message);
            int index = 0;

            while (index < fields.Length)
            {
                // The first parameter will always be the command
                if (ParseHelper.TryParse(fields[index++], out type))
                {
                    switch ((TestCommand)type)
                    {
                        case TestCommand.UPDATE_REQUEST:
                            HandleStartTest(fields, ref index);
                            break;
                        case TestCommand.START_SUCCESS:
                            HandleUpdateSuccess();
                            break;
                        case TestCommand.START_FAILURE:
                            HandleUpdateFailure();
                            break;
                        case TestCommand.PASSIVE_UPDATE_REQUEST:
                            Invoke(() =>
                            {
                                // The index is advanced inside the invoked action, so the loop
                                // relies on that action having run before it checks the next
                                // field.
                                view.ProgressLabel = fields[index++];
                            });
                            break;
                    }
                }
            }
        }
		
		/// <summary>
		/// Acts only for tests without a status datapoint. For those, it resets the fan flag if
		/// needed, shows the failed text and re-enables Start and Quit.
		/// </summary>
		void HandleUpdateFailure()
		{
			switch (this.statusDatapoint == null)
			{
				case true:
					if (this.testId == Entities.VariableArgumentTestId.FanOverride)
					{
						this.fanOverrideTestActive = false;
                        this.UpdateFanOverrideView();
						
						Invoke(() =>
						{
							view.ProgressLabel = Resources.FanOverrideTestFailed;
						});
					}
					else if (this.testId == Entities.VariableArgumentTestId.IntakeAirHeaterOverrideTest)
					{
						Invoke(() =>
						{
							view.ProgressLabel = string.Format("{0} {1}", this.testDp.LongDescription, Resources.TestFailed);
						});

                        this.UpdateIntakeAirOverrideView();
					}
                    else
                    {
						Invoke(() =>
						{
							view.ProgressLabel = string.Format("{0} {1}", this.testDp.LongDescription, Resources.TestFailed);
						});
                    }

					Invoke(() =>
					{
						view.StartButtonEnabled = view.QuitButtonEnabled = true;
					});

					break;
				default:
					//the UpdateView will read the textAttributes for the testId, and if NULL will generate the correct test status
					break;
			}
		}

		/// <summary>
		/// The module sends START_SUCCESS after both a start and a stop, so for flag-driven tests
		/// each success flips the running state. For example, the fan flag goes from false to true
		/// with "in progress", and the next success sets it back with "completed".
		/// </summary>
		void HandleUpdateSuccess()
		{
			switch (this.statusDatapoint == null)
			{
				case true:
					if (this.testId == Entities.VariableArgumentTestId.FanOverride)
					{
						this.fanOverrideTestActive = !this.fanOverrideTestActive;

						string status = this.fanOverrideTestActive == true ? Resources.TestInProgress : Resources.TestCompleted;
						
						Invoke(() =>
						{
							view.ProgressLabel = string.Format("{0} {1}", testDp.LongDescription, status);
						});

						this.UpdateFanOverrideView();
					}
					else if (testId == Entities.VariableArgumentTestId.IntakeAirHeaterOverrideTest)
					{
                        intakeAirTestIsActive = !intakeAirTestIsActive;

                        string status = intakeAirTestIsActive == true ? Resources.TestInProgress : Resources.TestCompleted;

						Invoke(() =>
						{
							view.ProgressLabel = string.Format("{0} {1}", testDp.LongDescription, status);
						});
                        this.UpdateIntakeAirOverrideView();
					}
					else if (testId == Entities.VariableArgumentTestId.DtnaScrSAirPressureSystemCheck)
					{
						UpdateSuccessForScrAirPressureSystemTest();
					}
                    else
                    {
						Invoke(() =>
						{
							view.ProgressLabel = Resources.TestCompleted;
							view.StartButtonEnabled = view.QuitButtonEnabled = true;
						});
                    }

					
					break;
				default:
					//the UpdateView will read the textAttributes for the testId, and if NULL will generate the correct test status
					//the UpdateView will know the test is in a pending state, the restore state will not be needed
					break;
			}
		}

		/// <summary>
		/// The SCR air pressure check has no status datapoint, so each success flips testStarted.
		/// Ending stops the countdown and joins it. Starting launches a countdown of the length
		/// saved from the Start click.
		/// </summary>
		void UpdateSuccessForScrAirPressureSystemTest()
		{
			if (this.testStarted)
			{
				testStarted = false;
				Invoke(() =>
				{
					view.StartButtonEnabled = true;
					view.StartButtonText = Resources.StartButton;
					view.ArgumentsEditable = true;
					view.ProgressLabel = Resources.TestCompleted;
				});

				if (this.autoShutdownThreadActive)
				{
					this.autoShutdownThreadStopSignal.Set();
					autoShutdownThread.Join();
				}
			}
			else
			{
				testStarted = true;
				Invoke(() =>
				{
					view.QuitButtonEnabled = true;
					view.StartButtonEnabled = true;
					view.StartButtonText = Resources.StopButton;
					view.ArgumentsEditable = false;
				});
				StartAutoShutdownThread();
			}
		}
		#endregion

		#region Associated Datapoint
		/// <summary>
		/// Refreshes each associated datapoint. The first one whose description ends in the status
		/// text becomes statusDatapoint and is kept off the parameter list, except for the DEF
		/// coolant test. The rest are shown in the view. The returned count decides whether
		/// HandleStartTest subscribes through the view.
		/// </summary>
		public int GetAssociatedParameters(int associatedCatId)
		{
            IList<Datapoint> parameterList = new List<Datapoint>();

			//Since the applicable test satisfies the preconditions, lets subscribe the Intake Air Quantity
			if (testId == Entities.VariableArgumentTestId.IntakeAirHeaterOverrideTest)
			{
				// The intake air heater test fetches these two datapoints by fixed id. Only the
				// time-remaining one is checked, in module_DatapointReceived.
				intakeAirQuantity = module.GetDatapoint(2824);
				intakeAirOverrideTimeRemaingDatapoint = module.GetDatapoint(1902);
			}

            //***First figure out what datapoints for the TEST we need to subscribe, start here by looping across any datapoints and searching for the status
            foreach (Datapoint dp in associatedDps)
            {
                dp.UpdateDescriptions();
                dp.UpdateAttributes(DatapointAttributes.ValueOnly | DatapointAttributes.ListValues);
                
                //Need to uniquely identify the Test Status datapoint

                //Here is where we lose one of the associated Datapoints for the test sent by the module.. and add independently..
                if ((dp.LongDescription.Trim().ToLower().EndsWith(Resources.StatusToLower, StringComparison.CurrentCultureIgnoreCase))&&(this.statusDatapoint==null))
                {
					statusDatapoint = dp;

					if (testId != Entities.VariableArgumentTestId.DtnaDefCoolantControlValve)
						continue;
				}

                parameterList.Add(dp);
            }

            if (parameterList.Count > 0)
            {
				Invoke(() =>
				{
					//Send list to the view for display and possible modification
					view.ShowParameters(parameterList);
				});
			}

            return parameterList.Count;
		}
		#endregion

		#region Dispose
		/// <summary>
		/// Cancels the delay timer and ends the countdown thread, waiting for it to finish, before
		/// unhooking the module event, unsubscribing watched datapoints and closing the view. The
		/// removal with a new delegate works because delegates with the same target and method
		/// compare equal.
		/// </summary>
		public void Dispose()
		{
			if (timerDelayStartTest != null)
			{
				timerDelayStartTest.Dispose();
				timerDelayStartTest = null;
			}

			if (this.autoShutdownThreadActive)
			{
				this.autoShutdownThreadStopSignal.Set();
				this.autoShutdownThread.Join();
			}
			
			module.DatapointReceived -= new DatapointReceivedEventHandler(module_DatapointReceived);

			if (subscribedDps != null && subscribedDps.Count > 0)
			{
				module.UnsubscribeDatapoints(subscribedDps);
				subscribedDps.Clear();
				subscribedDps = null;
			}

			//Dispose of the view, this will return the user to the ReadMeasurementsView
			//displaying the selectoutputresultsview, since the VariableArguments test was only launched from there
			//and Dispoose is called when the test completes.
			Invoke(() =>
			{
				Plugin.Base.Utility.CloseView(view);
			});
		}
		#endregion
	}
}
