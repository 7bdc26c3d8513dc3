/*
 * Drives an injector cutout test screen: it sends cut and enable-all requests to a vehicle
 * application through the module, parses the replies and setup records that arrive through
 * ParseMessage, and keeps the view in step. In manual mode one button press sends one request. In
 * automatic mode a worker thread cuts each cylinder in turn and waits the user's cutout time while
 * module_DatapointReceived buffers values of the selectable datapoints, then reduces each buffer
 * to a minimum, maximum and average for that cylinder. The worker and the parser coordinate
 * through two ManualResetEvents: VehicleAppResponded, set by success and failure replies, releases
 * a blocked request, and TestExiting ends a timed wait early. HandleStartTestCommand must run
 * before anything is recorded, because it builds the list of selectable datapoints.
 */
using Dorvodor.IQ.Common;
using Dorvodor.IQ.PluginSupport;
using Dorvodor.IQ.Xvds;
using Dorvodor.Presenter.Generic.Views;
using Dorvodor.Presenter.Plugin.Base;
using Dorvodor.Presenter.Plugin.Base.Model;
using Dorvodor.Presenter.Plugin.Base.Presenters;
using Dorvodor.Presenter.Plugin.Base.Services;
using Dorvodor.Presenter.Plugin.Base.Views;
using OpenNETCF.IoC;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Dorvodor.Presenter.Generic.Presenters
{
	/// <summary>
	/// Presenter for the injector cutout view; the constructor hooks view and module events, and
	/// Dispose releases the module event and the datapoint subscriptions.
	/// </summary>
	public class InjectorCutoutPresenter : IGenericPresenter, System.IDisposable
	{
		/// <summary>
		/// Datapoint checked before an automatic run: rated speed if the module has it, otherwise
		/// maximum vehicle speed, or null when neither exists.
		/// </summary>
		private Datapoint StaticPrecondition = null;
		/// <summary>
		/// Threshold compared with StaticPrecondition's value; set in the constructor and by a
		/// SetStaticPreconditionValue record, with the same metric transform in both places.
		/// </summary>
		private double desiredPreconVal = 0;
		private IInjectorCutoutView view;
		private Module Module;
		private Datapoint Datapoint = null;
		/// <summary>
		/// Cylinder index of the latest request; -1 marks an enable-all request, and the reply
		/// handlers pick their progress text from it.
		/// </summary>
		private int CylinderBeingTested = -1;
		private Thread AutoCutoutThread = null;
		/// <summary>
		/// True while the worker runs; it decides whether request methods block for a reply and
		/// whether Quit signals the worker or quits the test directly.
		/// </summary>
		private bool AutoCutoutThreadRunning = false;
		private ManualResetEvent TestExiting = null;
		private ManualResetEvent VehicleAppResponded = null;
		/// <summary>
		/// One entry per selectable datapoint, rebuilt by HandleStartTestCommand; while it is
		/// empty, received values are not buffered.
		/// </summary>
		private List<ParameterData> SelectableDatapointData = new List<ParameterData>();
		/// <summary>
		/// Gates buffering of incoming values; true only during a cylinder's timed wait.
		/// </summary>
		private bool RecordValues = false;
		/// <summary>
		/// Set by an AllowMultiCylinderCutout record; when true in manual mode, cut requests carry
		/// an extra enable or disable flag.
		/// </summary>
		private bool multiCylinderCutout = false;
		private string headerLabelText = "Injector";
		/// <summary>
		/// Only datapoints this presenter subscribed itself, so Dispose unsubscribes these and
		/// leaves subscriptions that already existed.
		/// </summary>
		private List<Datapoint> subscribedDatapoints = new List<Datapoint>();
		private string infoText = string.Empty;
		private List<Datapoint> associatedDatapoints = new List<Datapoint>();

		/// <summary>
		/// Summary of one datapoint's buffered values for one cylinder.
		/// </summary>
		private struct DataCollected
		{
			public double Minimum;
			public double Maximum;
			public double Average;

			public DataCollected(double min, double max, double avg)
			{
				this.Minimum = min;
				this.Maximum = max;
				this.Average = avg;
			}
		}

		private enum InjectorCutoutCommand
		{
			SetCylinderLabels = 400, // @RECORD Labels=List<string>
			SetCutoutTimeConstraints, // @RECORD MinTime=uint MaxTime=uint
			SetInjectorHeaderLabel, // @RECORD Label=string
			SetStaticPreconditionValue, // @RECORD Value=double
			AllowMultiCylinderCutout, // @RECORD Allow=bool			
			SetFixedCutoutTime, // @RECORD Value=int
		};

		/// <summary>
		/// Pairs a selectable datapoint with its raw samples for the current cylinder and one
		/// summary per tested cylinder, in test order.
		/// </summary>
		private class ParameterData
		{
			public Datapoint Datapoint;
			public List<DataCollected> CylinderData = new List<DataCollected>();
			public List<double> DataBuffer = new List<double>();

			public ParameterData(Datapoint dp)
			{
				this.Datapoint = dp;
			}
		}

		/// <summary>
		/// No info text and no associated datapoints.
		/// </summary>
		public InjectorCutoutPresenter(Module module, IInjectorCutoutView view)
			: this(module, view, string.Empty, null)
		{
		}

		public InjectorCutoutPresenter(Module module, IInjectorCutoutView view, string infoText, List<Datapoint> datapoints)
		{
			this.view = view;
			this.Module = module;

			this.view.StartTestButtonClicked += view_StartTestButtonClicked;
			this.view.QuitTestButtonClicked += view_QuitTestButtonClicked;
			this.view.UserSelectedDatapointChanged += view_UserSelectedDatapointChanged;
			this.view.EnableAllCylinders += view_EnableAllCylinders;
			this.view.ShowInfoText += view_ShowInfoText;
			this.view.ShowAssociatedParameters += view_ShowAssociatedParameters;

			this.infoText = infoText;
			this.associatedDatapoints = datapoints;
			// The info button is shown only when info text was supplied.
			this.view.InfoButtonVisible = !string.IsNullOrEmpty(this.infoText);

			this.TestExiting = new ManualResetEvent(false);
			this.VehicleAppResponded = new ManualResetEvent(false);

			this.Module.DatapointReceived += module_DatapointReceived;

			// Setup preconditions
			if ((this.StaticPrecondition = this.Module.GetDatapoint(Udi.ratedSpeed)) != null)
			{
				// The threshold depends on which datapoint was found; when neither exists it stays
				// 0, but the check is skipped because StaticPrecondition is null.
				this.desiredPreconVal = 130; 
			}
			else if ((this.StaticPrecondition = this.Module.GetDatapoint(Udi.maximumVehicleSpeedkph)) != null)
			{
				this.desiredPreconVal = 150;
			}

            if (this.Module.UnitType == UnitType.Metric)
            {
                // In metric units the threshold becomes (v - 32) / 1.8, so 130 gives about 54.4
                // and 150 about 65.6.
                this.desiredPreconVal = (this.desiredPreconVal - 32) / 1.8;
            }

			// Subscribes only when the module does not already hold the datapoint.
			if (this.StaticPrecondition != null && !this.Module.SubscribedDatapoints.Contains(this.StaticPrecondition))
			{
				this.StaticPrecondition.Subscribe();
			}
		}

		void view_ShowAssociatedParameters(object sender, System.EventArgs e)
		{
			// The test name comes from the datapoint created by HandleStartTestCommand.
			AssociatedParamModel a = new AssociatedParamModel
			{
				Datapoints = this.associatedDatapoints,
				TestName = this.Datapoint.LongDescription
			};
			ApplicationController.NavigateTo("view:associatedparameterview", a);
		}

		void view_ShowInfoText(object sender, System.EventArgs e)
		{
			// The test name falls back to empty when no start command has created the test
			// datapoint yet.
			InfoTextModel m = new InfoTextModel
			{
				Html = this.infoText,
				TestId = 0,
				TestName = this.Datapoint != null ? this.Datapoint.LongDescription : string.Empty,
			};

			ApplicationController.NavigateTo("view:infoscreenview", m);
		}

		void view_UserSelectedDatapointChanged(object sender, System.EventArgs e)
		{
			this.UpdateCollectedValuesInView();
		}

		/// <summary>
		/// Finds the ParameterData of the view's selected datapoint and writes one row per tested
		/// cylinder; called from the selection event and, through BeginInvoke, from the worker
		/// after each cylinder.
		/// </summary>
		private void UpdateCollectedValuesInView()
		{
			ParameterData match = null;
			// The lookup reads a view property, so it runs through Invoke; match is assigned
			// inside the delegate and read afterwards.
			RootWorkItem.Invoke(() =>
			{
				match = this.SelectableDatapointData
					.FirstOrDefault(data => data.Datapoint.Id == this.view.UserSelectedDatapoint.Id);
			});

			// Nothing is shown when the selection is not one of the selectable datapoints.
			if (match == null) return;

			RootWorkItem.Invoke(() =>
			{
				Datapoint userSelectedDp = this.view.UserSelectedDatapoint;

				for (int index = 0; index < match.CylinderData.Count; ++index)
				{
					DataCollected data = match.CylinderData[index];
					// Whole values show without decimals and others with one, so 12.0 shows as 12
					// and 12.34 as 12.3; the average always shows rounded to a whole number.
					string maxFormat = data.Maximum % 1 == 0 ? "N0" : "N1";
					string minFormat = data.Minimum % 1 == 0 ? "N0" : "N1";
					this.view.SetCylinderAttributes(index,
						string.Format("{0:N0} {1}", data.Average, userSelectedDp.Units),
						string.Format("{0} {1}", data.Minimum.ToString(minFormat), userSelectedDp.Units),
						string.Format("{0} {1}", data.Maximum.ToString(maxFormat), userSelectedDp.Units));
				}
			});
		}

		/// <summary>
		/// Buffers the value of a selectable datapoint while recording is on, then refreshes every
		/// received datapoint and pushes it to the view on the UI thread.
		/// </summary>
		private void module_DatapointReceived(object sender, DatapointReceivedEventArgs e)
		{
			if (this.RecordValues)
			{
				ParameterData match = this.SelectableDatapointData.FirstOrDefault(data => data.Datapoint.Id == e.Datapoint.Id);
				if (match != null)
				{
					double val = 0;
					ParseHelper.TryParse(e.Datapoint.Value, ref val);
					match.DataBuffer.Add(val);
				}
			}

			e.Datapoint.UpdateDescriptions();
			e.Datapoint.UpdateAttributes(DatapointAttributes.IsValidValue | DatapointAttributes.Value);
			RootWorkItem.Invoke(() => this.view.UpdateDatapoint(e.Datapoint));
		}

		private void view_QuitTestButtonClicked(object sender, System.EventArgs e)
		{
			// While the worker runs, quitting only signals it; the worker then re-enables all
			// cylinders before finishing.
			if (this.AutoCutoutThreadRunning)
			{
				// The event stays set until the next run resets it, so the automatic-test thread
				// sees the quit even when it is not yet in its timed wait.
				this.TestExiting.Set();
			}
			else
			{
				// Input is switched off before the test is quit.
				view.TestAcceptingInput = false;
				Utility.QuitTest(this.Module, null);
			}
		}

		/// <summary>
		/// Validates the cutout time, warns on a low precondition value, clears old data, pauses
		/// preconditions, then sends a manual request or starts the worker.
		/// </summary>
		private void view_StartTestButtonClicked(object sender, System.EventArgs e)
		{
			if (this.view.Mode == CutoutMode.AutomaticMode)
			{
				// The range check applies only to automatic mode; with limits 5 and 30, an entry
				// of 40 shows the message and nothing is sent.
				if (this.view.CutoutTime < this.view.MinCutoutTime || this.view.CutoutTime > this.view.MaxCutoutTime)
				{
					this.view.ShowMessage(string.Format("Cutout time entered is out of range. Verify that the time entered is between {0} and {1} seconds.",
							this.view.MinCutoutTime, this.view.MaxCutoutTime));
					return;
				}
			}

			// Prerequisite check
			if (this.StaticPrecondition != null && this.view.Mode == CutoutMode.AutomaticMode)
			{
				this.StaticPrecondition.UpdateAttributes(DatapointAttributes.IsValidValue | DatapointAttributes.Value);
				this.StaticPrecondition.UpdateDescriptions();
				double currentSpeed = 0;
				// The warning appears only when the value is valid and numeric; otherwise the run
				// goes ahead without a prompt.
				if (this.StaticPrecondition.IsValidValue && ParseHelper.TryParse(this.StaticPrecondition.Value, ref currentSpeed))
				{
					// Give the user a warning that his param is sub-optimum.
					if (currentSpeed < this.desiredPreconVal)
					{
						string warningText = string.Format("{0} is currently {1} {2}. We recommend that the Automatic Cutout test be run at no less than {3} {2} in order to ensure accurate results. Press OK to proceed anyway.",
							this.StaticPrecondition.LongDescription, this.StaticPrecondition.Value, this.StaticPrecondition.Units, (int)this.desiredPreconVal);
						// Declining cancels before any data is cleared or request sent.
						if (!this.view.ShowQuestionBox(warningText))
						{
							return;
						}
					}
				}
			}

			// reset saved datapoint info
			this.ClearDataCollectionLists();

			// Pause precondition
			PreconditionService pre = RootWorkItem.Services.Get<PreconditionService>();
			if (pre != null)
			{
				pre.Pause();
			}

			// Input stays off until an UpdateSuccess or UpdateFailure reply turns it back on.
			this.view.TestAcceptingInput = false;

			// Handle Manual Mode button
			if (this.view.Mode == CutoutMode.ManualMode)
			{
				// A selected cylinder of -1 means none, so an enable-all request is sent instead.
				if (this.view.SelectedCylinder != -1)
				{
					this.RequestCutInjector(this.view.SelectedCylinder);
				}
				else
				{
					this.RequestEnableAll();
				}
			}
			else if (this.view.Mode == CutoutMode.AutomaticMode)
			{
				// The waits run on a separate thread so the UI thread is not blocked.
				this.AutoCutoutThread = new Thread(this.Thread_RunAutomaticTest);
				this.AutoCutoutThread.Start();
			}
		}

		/// <summary>
		/// Worker body of an automatic run: for each cylinder, cut it, record for the cutout time,
		/// summarize, then re-enable all and restore the view.
		/// </summary>
		public void Thread_RunAutomaticTest()
		{
			Action updateValuesInView = null;

			this.ClearDataCollectionLists();

			// Clears a quit left over from an earlier run; the running flag is set afterwards, so
			// until then Quit takes the direct path.
			this.TestExiting.Reset();
			this.AutoCutoutThreadRunning = true;

			int cutoutWaitTime = 0;
			// Seconds to milliseconds: 10 becomes 10000.
			RootWorkItem.Invoke(() => cutoutWaitTime = this.view.CutoutTime * 1000);
			RootWorkItem.BeginInvoke(() =>
			{
				this.view.AutoCutoutRunning = true;
				this.view.ShowPinWheel(true);
				this.view.UpdatePinWheel(true);
			});

			int cylinderCount = 0;
			RootWorkItem.Invoke(() => cylinderCount = this.view.NumCylindersSupported);

			Action updateProgressLabel = null;
			for (int i = 0; i < cylinderCount; ++i)
			{
				this.CylinderBeingTested = i;
				// Each cylinder starts with empty sample buffers.
				this.SelectableDatapointData.ForEach(item => item.DataBuffer.Clear());

				// The delegate is built once but reads i and CylinderBeingTested each time it
				// runs, so cylinder index 2 shows progress 3.
				if (updateProgressLabel == null)
				{
					updateProgressLabel = () =>
					{
						this.view.SetProgress(i + 1);
						this.view.TestAcceptingInput = false;
						this.view.ProgressLabel = string.Format("Preparing to Disable {0}...", this.view.GetCylinderLabel(this.CylinderBeingTested));
						this.view.SetCutCylinder(-1);
					};
				}

				RootWorkItem.Invoke(updateProgressLabel);

				// Blocks until the vehicle replies, because the running flag is already true, so
				// recording starts only after the cut is answered.
				this.RequestCutInjector(this.CylinderBeingTested);
				this.RecordValues = true;

				// True when Quit set the event, which ends the loop with the remaining cylinders
				// untested; false after the full cutout time.
				if (this.TestExiting.WaitOne(cutoutWaitTime, false))
				{
					// We're bailing because the user navigated away from the test.
					break;
				}
				else
				{
					// Recording is switched off before the buffers are reduced.
					this.RecordValues = false;

					bool userHasSelectedDatapoints = false;
					RootWorkItem.Invoke(() => userHasSelectedDatapoints = this.view.UserSelectedDatapoint != null);
					// Summaries are stored only while the view has a selected datapoint.
					if (userHasSelectedDatapoints)
					{
						// For every Selectable DP that got no values in the dataBuffer, put the current value in the dataBuffer.
						foreach (ParameterData parameterData in this.SelectableDatapointData.Where(pd => !pd.DataBuffer.Any()))
						{
							// An empty buffer gets the current value so that Min, Max and Average,
							// which throw on an empty sequence, always have input.
							double val = 0;
							ParseHelper.TryParse(parameterData.Datapoint.Value, ref val);
							parameterData.DataBuffer.Add(val);
						}

						// Store off the min, max and averages in a neat struct that we'll can use later.
						foreach (ParameterData pd in this.SelectableDatapointData)
						{
							List<double> values = pd.DataBuffer;
							pd.CylinderData.Add(new DataCollected(values.Min(), values.Max(), values.Average()));
						}

						// In case the user had selected a new parameter to display, make sure to update the values of the view.
						if (updateValuesInView == null)
						{
							updateValuesInView = () => { this.UpdateCollectedValuesInView(); };
						}
						// BeginInvoke lets the worker go on without waiting for the view update.
						RootWorkItem.BeginInvoke(updateValuesInView);
					}
				}
			}

			RootWorkItem.Invoke(() => { this.view.TestAcceptingInput = false; });

			// Runs after the last cylinder or a quit, and blocks for the reply because the running
			// flag is still true.
			this.RequestEnableAll();

			// Test is complete. Enable the user buttons so he can leave the test.
			RootWorkItem.Invoke(() =>
			{
				this.view.AutoCutoutRunning = false;
				this.view.SetProgress(0);
				this.view.UpdatePinWheel(false);
				this.view.ShowPinWheel(false);
			});

			// Cleared last so the enable-all request above still waits for its reply.
			this.AutoCutoutThreadRunning = false;
		}

		/// <summary>
		/// Sends the pass-through command with no cylinder field as the enable-all request;
		/// CylinderBeingTested = -1 tells the reply handler which request was answered.
		/// </summary>
		public void RequestEnableAll()
		{
			// Get ready for a reply from the vehicle to our request
			this.VehicleAppResponded.Reset();

			// signify we're finished cutting injectors
			this.CylinderBeingTested = -1;

			// request 'Enable All'
			string fieldsMsg = string.Format("{0:d}",
				TestCommand.PassMessageToVehicleAppPlugin); // message cmd

			this.Module.SendMessageResponse(0, fieldsMsg);

			// Only the automatic worker blocks; requests from UI handlers return right after
			// sending.
			if (this.AutoCutoutThreadRunning)
			{
				// Block until the vehicle replies
				this.VehicleAppResponded.WaitOne();
			}
		}

		private void view_EnableAllCylinders(object sender, System.EventArgs e)
		{
			this.RequestEnableAll();
		}

		/// <summary>
		/// Sends a cut request for one cylinder, blocking for the reply when the worker is running.
		/// </summary>
		public void RequestCutInjector(int injectorNum)
		{
			// Get ready for a reply from the vehicle to our request
			this.VehicleAppResponded.Reset();

			this.CylinderBeingTested = injectorNum;
			string fieldsMsg = string.Empty;
			bool isManualMode = false;
			RootWorkItem.Invoke(() => isManualMode = this.view.Mode == CutoutMode.ManualMode);

			// Support to allow the cut on/off without having individual cylinders highlighted
			// This support is dependant on feature license, but always false while in auto cut mode.
			if (multiCylinderCutout && (isManualMode != false))
			{
				int flag = 0;
				RootWorkItem.Invoke(() => flag = this.view.DisableCylinder ? 1 : 0);
				// Fields are joined with '§', for example the command code, then cylinder 3, then
				// flag 1.
				fieldsMsg = string.Format("{0:d}§{1:d}§{2:d}",
					TestCommand.PassMessageToVehicleAppPlugin, // message cmd
					injectorNum, // cylinder
					flag);
			}
			else
			{
				fieldsMsg = string.Format("{0:d}§{1:d}",
					TestCommand.PassMessageToVehicleAppPlugin, // message cmd
					injectorNum); // cylinder
			}

			this.Module.SendMessageResponse(0, fieldsMsg);

			if (this.AutoCutoutThreadRunning)
			{
				// Block until the vehicle replies
				this.VehicleAppResponded.WaitOne();
			}
		}

		/// <summary>
		/// Keeps the entries and empties their buffers and summaries.
		/// </summary>
		public void ClearDataCollectionLists()
		{
			foreach (ParameterData pd in this.SelectableDatapointData)
			{
				pd.DataBuffer.Clear();
				pd.CylinderData.Clear();
			}
		}

		/// <summary>
		/// UDIs the module cannot resolve are dropped, so the result can be shorter than the input.
		/// </summary>
		public List<Datapoint> GetDatapointsByUdi(Udi[] udis)
		{
			return udis.Select(udi => this.Module.GetDatapoint(udi))
				.Where(dp => dp != null)
				.ToList();
		}

		private void HandleStartTestCommand(string[] fields)
		{
			// A start message carries the test UDI in field 2 and the cylinder count in field 4;
			// Parse throws on a non-numeric field.
			uint udi = uint.Parse(fields[2]); // UDI
			this.Datapoint = Module.CreateDatapoint(udi);
			this.Datapoint.UpdateDescriptions();
			int numCylinders = int.Parse(fields[4]); // cylinders

			List<Datapoint> UdiDatapoints = GetDatapointsByUdi(new Udi[]{
				Udi.maxDieselFuelInjectionPressure, Udi.minimumDieselFuelingPressure,
				Udi.manifoldAbsolutePressure, Udi.boostPressure});

			// Collect precondition data for selectable parameters
			this.ClearDataCollectionLists();

			foreach (Datapoint data in UdiDatapoints)
			{
				// Only datapoints not yet subscribed are subscribed and tracked for Dispose.
				if (!data.Subscribed)
				{
					data.Subscribe();
					subscribedDatapoints.Add(data);
				}
			}

			RootWorkItem.Invoke(() =>
			{
				this.view.TestName = this.Datapoint.LongDescription;
				this.view.NumCylindersSupported = numCylinders;
				this.view.SetDatapoints(UdiDatapoints);
				this.view.QuickListButtonEnabled = (this.associatedDatapoints != null && this.associatedDatapoints.Count != 0);

			});

			// Replaces the selectable list with fresh entries, one per resolved datapoint,
			// dropping summaries from any earlier start.
			this.SelectableDatapointData = UdiDatapoints
				.Select(dp => new ParameterData(dp))
				.ToList();
		}

		/// <summary>
		/// Reads the message as a sequence of command codes, each followed by its own fields, and
		/// applies each to the presenter or the view.
		/// </summary>
		public void ParseMessage(string message)
		{
			Action setHeaderLabel = null;
			Action configureControls = null;
			Action showFailure = null;

			message = message.TrimEnd(new char[] { '§' }); // yes, this char can cause an empty element split
			string[] fields = XvdsClient.SplitXvdsMessage(message);
			int i = 0;
			// Each case advances i past the fields it consumes; a field that matches no case is
			// skipped and the next field is read as a command.
			while (i < fields.Length)
			{
				int cmd;
				ParseHelper.TryParse(fields[i++], out cmd);
				Action argHandler = null;

				switch (cmd)
				{
					case (int)TestCommand.StartTest: // From XVDS Core
						this.HandleStartTestCommand(fields);
						// A start command occupies fields 0 to 4, so the loop resumes at index 5.
						i = 5;
						break;

					case (int)InjectorCutoutCommand.SetCylinderLabels:
						// Cylinder labels arrive in one field separated by ';'.
						string[] args = fields[i++].Split(new char[] { ';' });
						RootWorkItem.Invoke(() => { this.view.SetCylinderLabels(args); });
						break;

					case (int)InjectorCutoutCommand.SetStaticPreconditionValue:
						// double.Parse throws on a non-numeric field; the metric transform matches
						// the constructor's.
						this.desiredPreconVal = double.Parse(fields[i++]);

                        if (this.Module.UnitType == UnitType.Metric)
                        {
                            this.desiredPreconVal = (this.desiredPreconVal - 32) / 1.8;
                        }
						break;

					case (int)InjectorCutoutCommand.SetCutoutTimeConstraints:
						int min = 0, max = 0;
						// The view limits change only when both fields parse.
						if (ParseHelper.TryParse(fields[i++], out min))
						{
							if (ParseHelper.TryParse(fields[i++], out max))
							{
								argHandler = () =>
								{
									this.view.MinCutoutTime = min;
									this.view.MaxCutoutTime = max;
								};
								RootWorkItem.Invoke(argHandler);
							}
						}
						break;

					case (int)InjectorCutoutCommand.SetInjectorHeaderLabel:
						this.headerLabelText = fields[i++];
						setHeaderLabel = ()=>{ view.SetInjectorHeaderLabel = headerLabelText;};
						RootWorkItem.Invoke(setHeaderLabel);
						break;

					case (int)InjectorCutoutCommand.SetFixedCutoutTime:
						// The field index advances inside the delegate, so the loop relies on
						// Invoke having run it before i is read again.
						argHandler = () => { this.view.SetFixedCutoutTime(fields[i++]); };
						RootWorkItem.Invoke(argHandler);
						break;

					// Response after this vehicle app's requested to cut an injector or enable all injectors.
					case (int)TestCommand.UpdateSuccess: // From XVDS Core
						Action argHandler2 = null;
						// Releases a request method blocked on the reply.
						this.VehicleAppResponded.Set();
						string cylinderStatus = "Disabled ";

						// Highlights the cylinder just handled; -1 after enable-all.
						configureControls = ()=> { view.SetCutCylinder(CylinderBeingTested);};
						RootWorkItem.Invoke(configureControls);

						if (this.CylinderBeingTested != -1)
						{
							// The status word follows the view's DisableCylinder setting when a
							// single cylinder was targeted.
							argHandler2 = () => { cylinderStatus = this.view.DisableCylinder ? "Disabled " : "Enabled "; };
							RootWorkItem.Invoke(argHandler2);
						}

						RootWorkItem.Invoke(() =>
						{
							// If we just enabled all cylinders
							string progressMsg = (this.CylinderBeingTested == -1)
								? string.Format("Enabled all {0}s", this.headerLabelText)
								: (cylinderStatus + this.view.GetCylinderLabel(this.CylinderBeingTested));
							this.view.ProgressLabel = progressMsg;
							this.view.TestAcceptingInput = true;
							// After enable-all the cylinder selection is cleared.
							if (this.CylinderBeingTested == -1)
								this.view.SelectedCylinder = -1;
						});
						break;

					// Response to a failed attempt on starting a request related to cutting Injectors.
					case (int)TestCommand.UpdateFailure: // General command failure
						// Also releases a blocked worker, so an automatic run moves on after a
						// failed request.
						this.VehicleAppResponded.Set();
						if (showFailure==null) showFailure = ()=>
						{
							this.view.TestAcceptingInput = true;
							string cylinderStatus2 = "Disable ";
							if (this.CylinderBeingTested != -1)
							{
								cylinderStatus2 = this.view.DisableCylinder
									? "Disable " : "Enable ";
							}
							string progressMsg = this.CylinderBeingTested == -1
								? string.Format("Failed to Enable all {0}s.", headerLabelText)
								: string.Format("Failed to {0}{1}. Wait 30 seconds and retry.",
									cylinderStatus2, this.view.GetCylinderLabel(this.CylinderBeingTested));
							this.view.ProgressLabel = progressMsg;
						};

						RootWorkItem.Invoke(showFailure);
						break;

					case (int)InjectorCutoutCommand.AllowMultiCylinderCutout:
						// Convert.ToBoolean accepts "True" or "False" in any case and throws on
						// other text.
						this.multiCylinderCutout = System.Convert.ToBoolean(fields[i++]);
						RootWorkItem.Invoke(() => { this.view.TestAllowsMultiCylinderCutout = this.multiCylinderCutout; });
						break;
				}
			}
		}

		/// <summary>
		/// Detaches from the module, releases subscriptions, then closes the view on the UI thread.
		/// </summary>
		public void Dispose()
		{
			this.Module.DatapointReceived -= module_DatapointReceived;

			if (this.Module.SubscribedDatapoints.Contains(this.StaticPrecondition))
			{
				this.StaticPrecondition.Unsubscribe();
			}

			if (this.subscribedDatapoints != null && this.subscribedDatapoints.Count > 0)
			{
				this.Module.UnsubscribeDatapoints(this.subscribedDatapoints);
				this.subscribedDatapoints.Clear();
				this.subscribedDatapoints = null;
			}

			RootWorkItem.Invoke(() => { Utility.CloseView(this.view); });
		}
	}
}
