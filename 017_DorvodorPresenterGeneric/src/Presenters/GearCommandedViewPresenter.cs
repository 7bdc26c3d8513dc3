/*
 * Runs a gear-command test screen. A start message sets up the test, its associated datapoints and
 * the gear buttons. Each gear the user picks is then reached one gear at a time through request
 * messages to the module. ParseMessage is the entry point for incoming messages, and its StartTest
 * case must come before any gear request, since it sets the test datapoint, the gear count and the
 * DatapointReceived handler. A gear choice starts a worker thread that sends one request, blocks
 * on VehicleAppResponded, and resumes when ParseMessage records the reply in TestStatus and
 * DeviceControlError and sets the event. View changes go through RootWorkItem.Invoke, and Dispose
 * detaches handlers, closes the view and unsubscribes the module's datapoints.
 */
using System;
using System.Linq;
using System.Threading;
using System.Globalization;
using OpenNETCF.IoC;
using Dorvodor.IQ.Xvds;
using Dorvodor.IQ.PluginSupport;
using Dorvodor.Presenter.Plugin.Base;
using Dorvodor.Presenter.Plugin.Base.Model;
using Dorvodor.Presenter.Generic.Views;
using Dorvodor.Presenter.Plugin.Base.Views;
using System.Collections.Generic;

namespace Dorvodor.Presenter.Generic.Presenters
{
    /// <summary>
    /// Holds the gear state shared by the view's event handlers, by the worker thread started for
    /// each gear choice, and by ParseMessage, which handles replies from the module.
    /// </summary>
    public class GearCommandedViewPresenter : IGenericPresenter, IDisposable
    {
        /// <summary>
        /// Datapoints this presenter subscribed on the module itself; only these are unsubscribed
        /// by UnsubscribeAssosicatedDPs, and the list is cleared afterwards.
        /// </summary>
        private IList<Datapoint> subscribedDps = new List<Datapoint>();
        /// <summary>
        /// Starts as the list passed to the constructor; StartTest handling replaces it with the
        /// category's datapoints when that category exists.
        /// </summary>
        private IList<Datapoint> associatedDps = new List<Datapoint>(); 

        private Module module;
        private IGearCommandView iGearCommandView;
        
        private Datapoint datapoint;
        private Datapoint currentGearDatapoint;
        /// <summary>
        /// Gear numbers run from 1 to m_nTotalGears; the test begins with gear 1 shown as current,
        /// and only a confirmed step changes it.
        /// </summary>
        private int m_nGearCurrent = 1;
        private int m_nTotalGears;
        private int m_nGearCommanded;
        private string m_GearCommandedString = string.Empty;
        /// <summary>
        /// Hand-off between the worker thread and ParseMessage: reset before each request and set
        /// by every reply case except StartTest, so the worker waits for one reply per step.
        /// </summary>
        private ManualResetEvent VehicleAppResponded;
        /// <summary>
        /// Reply flags written by ParseMessage and read by the worker after WaitOne: TestStatus
        /// true means the step succeeded, and DeviceControlError means an error reply whose display
        /// HandleSendMessageError has already done.
        /// </summary>
        bool TestStatus = true;
        bool DeviceControlError = false;
        /// <summary>
        /// Target gear of the current choice; the step loops run until the current gear reaches it.
        /// </summary>
        private int gearSelect = 1;
        private int testID = 0;
        private string infoText = string.Empty;  

        /// <summary>
        /// Wires the view's events here; the module's DatapointReceived handler is attached only
        /// once a StartTest message is handled.
        /// </summary>
        public GearCommandedViewPresenter(Module module, IGearCommandView view, string infoTextHTML, List<Datapoint> parameters)
        {
            this.module = module;
            this.iGearCommandView = view;
            this.infoText = infoTextHTML;
            this.associatedDps = parameters;
            VehicleAppResponded = new ManualResetEvent(false);            
            iGearCommandView.QuitTestButtonClicked += new EventHandler(IGearCommandView_UserCancel);
            iGearCommandView.NewGear += NewGearSelected;
            iGearCommandView.SubscribeAssociatedDataPoints += new EventHandler(SubscribeAssociatedDPs);
            iGearCommandView.UnsubscribeAssociatedDatapoints += new EventHandler(UnsubscribeAssosicatedDPs);
            iGearCommandView.ShowInfoText += new EventHandler(iGearCommandView_ShowInfoText);
        }

        void iGearCommandView_ShowInfoText(object sender, EventArgs e)
        {
            // datapoint is set only by StartTest handling, so the info screen needs that message
            // to have arrived first.
            InfoTextModel infoTextHTMLView = new InfoTextModel { Html = infoText, TestId = testID, TestName = datapoint.LongDescription };
            ApplicationController.NavigateTo("view:infoscreenview", infoTextHTMLView);
        }

        void NewGearSelected(object sender, GenericEventArgs<int> e)
        {
            System.Threading.Thread processGears;
            // Cleared before each new choice so that an error from an earlier run does not stop
            // the new steps at once.
            DeviceControlError = false;

            // Puts the view's current gear back to the presenter's own value before stepping
            // starts.
            RootWorkItem.Invoke(delegate { iGearCommandView.CurrentGear = m_nGearCurrent;} );            
            gearSelect = e.Value;            

            // Equal gears fall through to DecreaseGears, whose loop then does not run, so it only
            // re-enables the gear buttons.
            if (gearSelect > m_nGearCurrent)
            {
                // The step loops block on VehicleAppResponded, so they run on a new thread rather
                // than on the thread that raised NewGear.
                processGears = new Thread(IncreaseGears);
                processGears.Start();
                return;
            }

            processGears = new Thread(DecreaseGears);
            processGears.Start();
        }


        //if the commanded gear is more than the current gear
        private void IncreaseGears()
        {
            string strMessage;

            // Each pass commands the gear one above the current one, and a success raises
            // m_nGearCurrent. So going from gear 2 to gear 5, the passes i=2,3,4 command gears 3,
            // 4 and 5 in turn; i only counts passes.
            for(int i=m_nGearCurrent; i<gearSelect; i++)
            {
                // The quit button stays disabled while a request is outstanding and is enabled
                // again by EnableGears on every exit path.
                RootWorkItem.Invoke(delegate { iGearCommandView.QuitButtonEnabled = false; });
                // Reset before sending so that a Set left from an earlier reply cannot release
                // WaitOne before this step's reply arrives; TestStatus starts false for the same
                // reason.
                VehicleAppResponded.Reset();
                TestStatus = false;

                m_nGearCommanded = m_nGearCurrent + 1;

                RootWorkItem.Invoke(delegate
                {
                    iGearCommandView.DisplayGearColor(m_nGearCommanded, System.Drawing.Color.Yellow, System.Drawing.Color.Black);
                    iGearCommandView.GearCommanded = m_nGearCommanded;
                });                

                // The message is the RequestNewGearSelection command number and the gear number
                // joined by '§', so a command for gear 3 ends in '§3'.
                strMessage = string.Format("{0:d}§{1:d}", (int)TestCommand.RequestNewGearSelection, (m_nGearCommanded).ToString());

                RootWorkItem.Invoke(delegate { iGearCommandView.EnableDisableGears(m_nGearCommanded, false); });
                module.SendMessageResponse((short)0, strMessage);
                // Blocks until ParseMessage handles an acknowledgement, a plain response or an
                // error response for this request.
                VehicleAppResponded.WaitOne();
                
                // A plain response (TestStatus false, no device error) shows the failure. An error
                // response was already shown by HandleSendMessageError, so only the buttons are
                // restored. Either way the remaining steps are dropped.
                if (!TestStatus && !DeviceControlError)
                {
                    HandleUpdateFailure();
                    EnableGears();
                    return;                    
                }
                else if (DeviceControlError)
                {
                    EnableGears();
                    return;
                }
                else
                    HandleUpdateSuccessMessage();
            }
            // Reached only when every step succeeded, or when no step was needed.
            EnableGears();            
            TestStatus = true;         
        }

        // if the commanded gear is less than the current gear
        void DecreaseGears()
        {
            string strMessage;
            // Mirror of IncreaseGears, one gear down per pass: going from gear 4 to gear 1, the
            // passes i=4,3,2 command gears 3, 2 and 1.
            for (int i = m_nGearCurrent; i > gearSelect; --i)
            {
                RootWorkItem.Invoke(delegate { iGearCommandView.QuitButtonEnabled = false; });
                VehicleAppResponded.Reset();
                TestStatus = false;

                m_nGearCommanded = m_nGearCurrent - 1;

                RootWorkItem.Invoke(delegate
                {
                    iGearCommandView.DisplayGearColor(m_nGearCommanded, System.Drawing.Color.Yellow, System.Drawing.Color.Black);
                    iGearCommandView.GearCommanded = m_nGearCommanded;
                    iGearCommandView.EnableDisableGears(m_nGearCommanded, false);
                });

                strMessage = string.Format("{0:d}§{1:d}", (int)TestCommand.RequestNewGearSelection, (m_nGearCommanded).ToString());

                module.SendMessageResponse((short)0, strMessage);
                VehicleAppResponded.WaitOne();

                if (!TestStatus && !DeviceControlError)
                {
                    HandleUpdateFailure();
                    EnableGears();
                    return;
                }
                else if (DeviceControlError)
                {
                    EnableGears();
                    return;
                }
                else
                    HandleUpdateSuccessMessage();
            }
            EnableGears();
            TestStatus = true; 
        }

        void EnableGears()
        {
            // Re-enables every gear button except the current one, which stays disabled because it
            // cannot be chosen again.
            for (int i = 1; i <= m_nTotalGears; i++)
            {
                // Copy of the loop variable, so each delegate captures its own gear number rather
                // than the shared i.
                int v = i;
                if (i != m_nGearCurrent)
                    RootWorkItem.Invoke(delegate { iGearCommandView.EnableDisableGears(v, true); });
            }

            RootWorkItem.Invoke(delegate { iGearCommandView.QuitButtonEnabled = true; });
        }


        void IGearCommandView_UserCancel(object sender, EventArgs e)
        {
            // Unsubscribes this presenter's datapoints before telling the module the user
            // cancelled; the message carries only the command number and a trailing separator.
            UnsubscribeAssosicatedDPs(null, null);

            string strMessage = string.Format("{0:d}§", (int)TestCommand.TestCancelledByUser);
            module.SendMessageResponse((short)0, strMessage);
        }

        void module_DatapointReceived(object sender, DatapointReceivedEventArgs e)
        {
            // Reads the commanded gear from the view so that m_nGearCommanded follows what the
            // view shows.
            RootWorkItem.Invoke(delegate { m_nGearCommanded = iGearCommandView.GearCommanded; });

            // Only the current-gear datapoint moves the commanded gear, using its value parsed as
            // an integer and marked green. Every received datapoint, this one included, is then
            // passed to the view.
            if (currentGearDatapoint.Id == e.Datapoint.Id)
                RootWorkItem.Invoke(delegate
                {
                    iGearCommandView.GearCommanded = Int32.Parse(e.Datapoint.Value);
                    iGearCommandView.DisplayGearColor(iGearCommandView.GearCommanded, System.Drawing.Color.LightGreen, System.Drawing.Color.White);
                });

            // drawing the rest of the data points
            e.Datapoint.UpdateAttributes((DatapointAttributes)0x7E00);
            RootWorkItem.Invoke((Action)delegate
            {
                iGearCommandView.UpdateDatapointValues(e.Datapoint);
            }); 

            
        }

        // subscription based on the event raised by the view
        void SubscribeAssociatedDPs(object sender, EventArgs e)
        {
            // The view decides which datapoints are wanted, and the list is read on the UI thread.
            RootWorkItem.Invoke((Action)delegate { subscribedDps = iGearCommandView.GetDatapointsToSubscribe(); });

            if (subscribedDps.Count > 0)
            {
                List<Datapoint> dps2Subscribe = new List<Datapoint>();

                foreach (Datapoint dp in subscribedDps)
                {
                    // Datapoints the module already holds are skipped, so no datapoint is
                    // subscribed twice, and subscribedDps then keeps only the ones subscribed here.
                    if (!module.SubscribedDatapoints.Contains(dp))
                    {
                        dp.UpdateAttributes(DatapointAttributes.Some |
                                        DatapointAttributes.AllDescriptions);
                        RootWorkItem.Invoke((Action)delegate
                        {
                            iGearCommandView.UpdateDatapointValues(dp); // need to call update datapoint values before each update
                        });

                        dps2Subscribe.Add(dp);
                    }
                }
                // Subscribes only the new datapoints in a single call; an empty list is still
                // passed when all of them were already held.
                module.SubscribeDatapoints(dps2Subscribe);
                subscribedDps = dps2Subscribe;
            }
        }

        void UnsubscribeAssosicatedDPs(object sender, EventArgs e)
        {
            // Does nothing when the list is null or empty, so both cancel and the view's
            // unsubscribe event can call it.
            if (subscribedDps != null && subscribedDps.Count > 0)
            {
                module.UnsubscribeDatapoints(subscribedDps);
                subscribedDps.Clear();
            }
        }

        // this method removes the event handlers, called when the presenter is disposed
        void DetachEventHandlers()
        {
            // Removal with a new delegate instance works because delegates compare equal by target
            // and method.
            module.DatapointReceived -= new DatapointReceivedEventHandler(module_DatapointReceived);
            RootWorkItem.Invoke((Action)delegate
            {
                iGearCommandView.QuitTestButtonClicked -= new EventHandler(IGearCommandView_UserCancel);
                iGearCommandView.NewGear -= NewGearSelected;
                iGearCommandView.SubscribeAssociatedDataPoints -= new EventHandler(SubscribeAssociatedDPs);
                iGearCommandView.UnsubscribeAssociatedDatapoints -= new EventHandler(UnsubscribeAssosicatedDPs);
            });
        }

        private int GetAssociatedParameters(int associatedCatId)
        {
            // Works on a copy of associatedDps. Each datapoint gets its descriptions and
            // attributes updated before the view shows it as a parameter, and the returned count
            // decides in StartTest handling whether subscription runs.
            var dps = new List<Datapoint>();
            foreach (var dp in associatedDps)
                dps.Add(dp);

            foreach (var dp in dps)
            {
                dp.UpdateDescriptions();
                dp.UpdateAttributes(DatapointAttributes.Some |
                        DatapointAttributes.AllDescriptions);

                RootWorkItem.Invoke((Action)delegate
                {
                    iGearCommandView.ShowParameters(dp);
                });
            }

            return dps.Count;
        }

        private void HandleStartTestMessage(string[] fields, ref int index)
        {

            // fields[0] was read by ParseMessage as the command, so the layout here is: fields[1]
            // skipped, fields[2] datapoint number, fields[3] test ID, fields[4] associated
            // category ID, fields[5] total gear count.
            index++;//to skip the StartTest command

            uint datapointNumber = Convert.ToUInt32(fields[index++], CultureInfo.InvariantCulture);
            datapoint = module.CreateDatapoint(datapointNumber);
            datapoint.UpdateDescriptions();

            testID = Convert.ToInt32(fields[index++], CultureInfo.InvariantCulture);
            // Replies on this datapoint drive the commanded gear in module_DatapointReceived.
            currentGearDatapoint = module.GetDatapoint((Udi)94);

            RootWorkItem.Invoke(delegate { iGearCommandView.TestName = datapoint.LongDescription; });
            
            int associatedCatID = Convert.ToInt32(fields[index++], CultureInfo.InvariantCulture);
            Category category = module.GetCategoryById(associatedCatID);
            // With no such category, associatedDps keeps the list given to the constructor.
            if (category != null)
                associatedDps = category.GetDatapoints(DatapointAttributes.Some |
                                          DatapointAttributes.AllDescriptions,
                                        true, true);
            // Subscribes associated datapoints only when at least one was shown.
            if (GetAssociatedParameters(associatedCatID) > 0)
                SubscribeAssociatedDPs(null, null);

            // Read without moving index, since it is the last field used.
            m_nTotalGears = Convert.ToInt32(fields[index], CultureInfo.InvariantCulture);
            // Lays out one button per gear, labels them 1 to m_nTotalGears, marks the current gear
            // green, and shows the info button only when info text was given.
            RootWorkItem.Invoke(delegate
            {
                iGearCommandView.NumGearsSupported = m_nTotalGears;
                iGearCommandView.PositionGearBtns();

                for (int i = 0; i < m_nTotalGears; i++)
                    iGearCommandView.SetGearLabel(i + 1);

                iGearCommandView.DisplayGearColor(m_nGearCurrent, System.Drawing.Color.LightGreen, System.Drawing.Color.White);
                iGearCommandView.InfoButtonVisible =  !string.IsNullOrEmpty(infoText);

            });   
            
            // Attached last, after currentGearDatapoint is set, because module_DatapointReceived
            // compares against it.
            module.DatapointReceived += new DatapointReceivedEventHandler(module_DatapointReceived);
        }

        /// <summary>
        /// Called by the worker after an acknowledgement. The commanded gear becomes current both
        /// in the view and in m_nGearCurrent, which the next step computes from, and its button is
        /// disabled.
        /// </summary>
        private void HandleUpdateSuccessMessage()
        {
            TestStatus = true;

            RootWorkItem.Invoke(delegate 
            { 
                iGearCommandView.DisplayGearColor(iGearCommandView.GearCommanded, System.Drawing.Color.LightGreen, System.Drawing.Color.White);
                iGearCommandView.DisplayGearColor(iGearCommandView.CurrentGear, System.Drawing.Color.White, System.Drawing.Color.Black);

                iGearCommandView.CurrentGear = iGearCommandView.GearCommanded;
                m_nGearCurrent = iGearCommandView.CurrentGear;
                iGearCommandView.EnableDisableGears(m_nGearCurrent, false);
            });            
        }

        private void HandleUpdateFailure()
        {
            // Flashes the commanded gear red with a message, then clears the colours and sets the
            // commanded gear back to the current one so the view shows no pending change.
            RootWorkItem.Invoke(delegate 
            { 
                iGearCommandView.DisplayGearColor(iGearCommandView.CurrentGear, System.Drawing.Color.LightGreen, System.Drawing.Color.White);
                iGearCommandView.DisplayGearColor(iGearCommandView.GearCommanded, System.Drawing.Color.Red, System.Drawing.Color.White);
                iGearCommandView.ShowMessage("Cannot switch to commanded gear.");
                                
                iGearCommandView.DisplayGearColor(iGearCommandView.GearCommanded, System.Drawing.Color.White, System.Drawing.Color.Black);
                iGearCommandView.DisplayGearColor(iGearCommandView.GearSelected, System.Drawing.Color.White, System.Drawing.Color.Black);

                iGearCommandView.GearCommanded = iGearCommandView.CurrentGear;
                iGearCommandView.EnableDisableGears(m_nGearCurrent, false);
            });

            TestStatus = false;
        }

        private void HandleSendMessageError(string[] subString)
        {
            // Fields from index 2 are title, message, button code and icon code; an empty message
            // gets the fallback text, and an empty icon field gives 0x10.
            int index = 2;

            TestStatus = false;

            string msgTitle = subString[index++];
            string msg = subString[index++];

            if (string.IsNullOrEmpty(msg))
                msg = "An unknown error has occurred. Please cycle the ignition off for 30 seconds and then back on. Then restart the test.";
                

            RootWorkItem.Invoke(delegate
            {                
                iGearCommandView.DisplayGearColor(iGearCommandView.CurrentGear, System.Drawing.Color.LightGreen, System.Drawing.Color.White);
                iGearCommandView.DisplayGearColor(iGearCommandView.GearCommanded, System.Drawing.Color.Red, System.Drawing.Color.White);
            });

            // int.Parse throws on an empty or non-numeric button field; only the icon field has a
            // default.
            int buttons = int.Parse(subString[index++]);
            int icon = string.IsNullOrEmpty(subString[index]) ? (int)0x10 : int.Parse(subString[index]);
            string displayMessage = string.Format("{0} : {1}", msgTitle, msg);

            // Same reset to the current gear as HandleUpdateFailure, but the message box uses the
            // button and icon codes from the reply.
            RootWorkItem.Invoke((Action)delegate
            {
                iGearCommandView.ShowMessage(displayMessage, buttons, icon);
                iGearCommandView.DisplayGearColor(iGearCommandView.GearCommanded, System.Drawing.Color.White, System.Drawing.Color.Black);
                iGearCommandView.DisplayGearColor(iGearCommandView.GearSelected, System.Drawing.Color.White, System.Drawing.Color.Black);
                iGearCommandView.GearCommanded = iGearCommandView.CurrentGear;
                iGearCommandView.EnableDisableGears(m_nGearCurrent, false);
            });
        }

        public void ParseMessage(string message)
        {
            int index = 0;

            // fields[0] is the command number and chooses the case; commands not listed are
            // ignored.
            string[] fields = XvdsClient.SplitXvdsMessage(message);

            TestCommand subCommand = (TestCommand)int.Parse(fields[index++]);

            switch (subCommand)
            {
                case TestCommand.StartTest:
                    HandleStartTestMessage(fields, ref index);
                    break;

                case TestCommand.AcknowledgeStartOfTest:
                    // Acknowledgement: the worker sees TestStatus true and confirms the step.
                    TestStatus = true;
                    VehicleAppResponded.Set();
                    break;
                
                case TestCommand.SendMessageResponseError:
                    // Both flags are set before Set so the worker sees them when it wakes; the
                    // error display itself runs here, on the thread that called ParseMessage.
                    TestStatus = false;
                    DeviceControlError = true;
                    VehicleAppResponded.Set();
                    HandleSendMessageError(fields);
                    break;

                case TestCommand.SendMessageResponse:  
                    // A plain response means the step failed, and the worker then runs
                    // HandleUpdateFailure.
                    TestStatus = false;
                    VehicleAppResponded.Set();
                    break;
            }
        }

        void CloseView(IGenericView view)
        {
            // Nothing to close when no view is given.
            if (view == null)
                return;

            // using presenter workspace(in case activated by workspace) or rootworkitem (in case activated through state sight)
            if (view.Workspace != null)
            {
                RootWorkItem.Invoke((Action)delegate()
                {
                    view.Workspace.Close(view);
                });
            }
            else if (RootWorkItem.SmartParts.ContainsObject(view))
            {
                RootWorkItem.Invoke((Action)delegate()
                {
                    RootWorkItem.SmartParts.Remove(view);
                });
            }
            else
                view.Dispose();
        }

        /// <summary>
        /// Detaches handlers first so that no module or view events reach the presenter while the
        /// view closes, then unsubscribes the module's datapoints.
        /// </summary>
        public void Dispose()
        {
            this.DetachEventHandlers();
            RootWorkItem.Invoke((Action)delegate
            {
                CloseView(iGearCommandView);
            });
            module.UnsubscribeDatapoints();
        }
    }
}
