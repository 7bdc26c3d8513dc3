/*
 * Runs a lamp test screen. ParseMessage splits each incoming message on '§' and dispatches by
 * command code. A start command builds the lamp list, records each lamp's starting status value,
 * subscribes the status datapoints and fills the view. After that, received datapoints refresh the
 * lamp images, and lamp or quit clicks send '§'-joined answers back through
 * module.SendMessageResponse. The lists lamps and lampsDefaultStatus are filled in the same order,
 * so index i in one matches index i in the other. Dispose detaches handlers, unsubscribes what was
 * subscribed and closes the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Reflection;
using System.Text;
using Dorvodor.IQ.Xvds;
using Dorvodor.IQ.PluginSupport;
using Dorvodor.Presenter.Generic.Views;
using Dorvodor.Presenter.Plugin.Base;
using Dorvodor.Presenter.Plugin.Base.Model;
using Dorvodor.Presenter.Plugin.Base.Services;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;
using Module = Dorvodor.IQ.Xvds.Module;
using Command = Dorvodor.Presenter.Plugin.Base.Services.Communication.Command;
using DefaultMessageBoxIcon = Dorvodor.Presenter.Plugin.Base.CommonMessageBoxIcon;

namespace Dorvodor.Presenter.Generic.Presenters
{
    /// <summary>
    /// Only touches the view inside RootWorkItem.Invoke delegates. Module calls and message parsing
    /// run directly on the calling thread.
    /// </summary>
    public class LampTestPresenter : IGenericPresenter, IDisposable
    {
        #region Private methods....


        #region Variables
        private Module module = null;
        private ILampTestView view;
        /// <summary>
        /// Builds a new ResourceManager for the assembly's ".Common" resources on every access.
        /// </summary>
        private ResourceManager commonResourceManager
        {
            get
            {
                return new ResourceManager(Assembly.GetExecutingAssembly().GetName().Name + ".Common", Assembly.GetExecutingAssembly());
            }
        }

        // Container Id
        private uint m_lVDSID = 0;
        /// <summary>
        /// Stays -1 until a start message supplies the test id, so an info screen opened earlier
        /// carries -1.
        /// </summary>
        private int m_testID = -1;
        /// <summary>
        /// Number of lamps shown. A start message caps it at 10, and it is the bound used when
        /// indexing lamps and lampsDefaultStatus.
        /// </summary>
        private int numberOfLamp = 1;
        private List<Lamp> lamps = new List<Lamp>();
        /// <summary>
        /// Status text each lamp had when it was loaded, kept at the same index as its lamp in
        /// lamps. IsBackToDefault compares current values against it.
        /// </summary>
        private List<string> lampsDefaultStatus = new List<string>();
        private int m_associatedCategoryId;
        /// <summary>
        /// One-based lamp number of the last clicked lamp, where 0 means none. Callers subtract 1
        /// before indexing lamps.
        /// </summary>
        private int LampCurrentlyTesting = 0;

        /// <summary>
        /// Parameters handed in by the constructor; GetAssociatedParameters shows them.
        /// </summary>
        private IList<Datapoint> associatedDps = new List<Datapoint>();
        /// <summary>
        /// List returned by the view when it asks for subscriptions. Unsubscribe and Dispose pass
        /// this whole list to the module.
        /// </summary>
        private IList<Datapoint> subscribedDps = new List<Datapoint>();
        /// <summary>
        /// Lamp status datapoints. Both SetLamps and the start message fill it, and Dispose
        /// unsubscribes it.
        /// </summary>
        private IList<Datapoint> statusDatapoints = new List<Datapoint>();
        private Datapoint datapointTest = null;

        private string infoText = string.Empty;
        #endregion

        #region Contructor
        /// <summary>
        /// Stores the module and view and wires the view's events to the handlers here. The info
        /// button is visible only when infoTextHTML is neither null nor empty.
        /// </summary>
        public LampTestPresenter(Module module, ILampTestView view, string infoTextHTML, List<Datapoint> parameters)
        {
            this.module = module;
            this.view = view;
            this.infoText = infoTextHTML;
            this.view.InfoButtonVisible = !string.IsNullOrEmpty(this.infoText);
            this.associatedDps = parameters;
            this.view.ButtonLampClicked += HandleLampButtonClicked;
            this.view.QuitTestButtonClicked += HandleQuitButtonClicked;
            this.view.SubscribeAssociatedDataPoints += view_SubscribeAssociatedDPs;
            this.view.UnsubscribeAssociatedDatapoints += view_UnsubscribeAssosicatedDPs;
            this.view.ShowInfoText += view_ShowInfoText;
        }
        #endregion
        #endregion
        #region Public methods....
        /// <summary>
        /// Adds each lamp not already in the list, reads its status value once as the default, then
        /// subscribes every status datapoint the module has not already subscribed. numberOfLamp
        /// becomes the count of lstLamps. This method also attaches module_DatapointReceived.
        /// </summary>
        public void SetLamps(List<Lamp> lstLamps)
        {
            Datapoint datapoint;
            foreach (var l in lstLamps)
            {
                if (!lamps.Contains(l))
                {
                    lamps.Add(l);
                    datapoint = module.CreateDatapoint(l.vdsid_Status);
                    if (datapoint != null)
                    {
                        UInt32 id = datapoint.Id;
                    }
                    datapoint.UpdateAttributes(DatapointAttributes.DatapointAttributeMathTag | DatapointAttributes.DatapointAttributeTimeTag);
                    lampsDefaultStatus.Add(datapoint.ValueWithUnit);
                    statusDatapoints.Add(datapoint);
                }
            }

            numberOfLamp = lstLamps.Count;
            

            module.DatapointReceived += module_DatapointReceived;

            // Subscribe to all datapoints...
            foreach (var dps in statusDatapoints)
            {
                if (!module.SubscribedDatapoints.Contains(dps))
                    dps.Subscribe();
            }
        }
        /// <summary>
        /// Expects a one-based lamp number, matching the value HandleLampButtonClicked stores.
        /// </summary>
        public void SetCurrentIndex(int idx)
        {
            LampCurrentlyTesting = idx;
        }
        #endregion
        #region Private Methods...
        /// <summary>
        /// Linear search by ECU id; returns null when no lamp matches.
        /// </summary>
        private Lamp FindLampByID(UInt32 num)
        {
            foreach (var l in lamps)
            {
                if (l.vdsid_ECU == num)
                    return l;
            }

            return null;
        }
        /// <summary>
        /// Returns true only when the clicked lamp's current value differs from its default and
        /// every other lamp still shows its default. Example with three lamps, all defaulting to
        /// "Off", and index 1 clicked: current values "Off","On","Off" give true, while
        /// "On","On","Off" fail at index 0 and give false. Each value is read fresh from a new
        /// datapoint rather than from cached events.
        /// </summary>
        private bool IsBackToDefault(int indexLampBeingClicked)
        {
            Datapoint datap = null;
            string strValue;
            int i;
            for (i = 0; i < numberOfLamp; i++)
            {
                datap = module.CreateDatapoint(lamps[i].vdsid_Status);
                datap.UpdateAttributes(DatapointAttributes.DatapointAttributeTimeTag | DatapointAttributes.DatapointAttributeMathTag);
                strValue = datap.ValueWithUnit;
                if (i == indexLampBeingClicked)
                {
                    if (strValue == lampsDefaultStatus[i])
                    {
                        return false;
                    }
                }
                else
                {
                    if (strValue != lampsDefaultStatus[i])
                    {
                        return false;
                    }
                }

            }


            // The loop leaves i equal to numberOfLamp whenever no early return fired, so this
            // branch is the normal true path.
            if (i == numberOfLamp)
            {
                return true;
            }
            return false;
        }

        #region EventHandlers
        /// <summary>
        /// The module handler is removed directly. The view handlers are removed inside
        /// RootWorkItem.Invoke, alongside the other view access.
        /// </summary>
        private void DetachEventHandlers()
        {
            module.DatapointReceived -= module_DatapointReceived;

            RootWorkItem.Invoke((Action)
            (delegate
            {
                view.ButtonLampClicked -= HandleLampButtonClicked;
                view.QuitTestButtonClicked -= HandleQuitButtonClicked;
                view.SubscribeAssociatedDataPoints -= view_SubscribeAssociatedDPs;
                view.UnsubscribeAssociatedDatapoints -= view_UnsubscribeAssosicatedDPs;
            }));

            
           
        }

        /// <summary>
        /// Reads the test name from the view inside Invoke before building the model, then
        /// navigates to the info screen with the stored HTML and test id.
        /// </summary>
        void view_ShowInfoText(object sender, EventArgs e)
        {
            string testName = string.Empty;
            RootWorkItem.Invoke((Action)
            (delegate
            {
                testName = view.TestName;
            }));
            
            InfoTextModel info = new InfoTextModel() { Html = infoText, TestId = m_testID, TestName = testName };
            ApplicationController.NavigateTo("view:infoscreenview", info);
        }
        /// <summary>
        /// The "d" format writes the enum as its integer value, giving for example "&lt;UserDenied
        /// code&gt;§". That string is sent as an Answer response.
        /// </summary>
        private void HandleQuitButtonClicked(object sender, EventArgs e)
        {
            string commandString = string.Format("{0:d}§", TestCommand.UserDenied);

            module.SendMessageResponse((Int16)Communication.Command.Answer, commandString);
        }


        /// <summary>
        /// Clicked Lamp will send back a command to XVDS
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleLampButtonClicked(object sender, GenericEventArgs<int> e)
        {
            //In case Preconditions dialog is currently displayed
            PreconditionService preconditionService = RootWorkItem.Services.Get<PreconditionService>();
            if (preconditionService != null)
            {
                preconditionService.Pause();
            }

            // Lamp numbers from the view are one-based, so 0, negatives and anything above
            // numberOfLamp are ignored. This check runs after the precondition service has already
            // been paused.
            if (e.Value <= 0 || e.Value > numberOfLamp)
            {
                return;
            }

            bool isBackToDefault;
            string hiFormat = string.Empty;
            string currentLampStatus;

            // Computed before LampCurrentlyTesting changes, using the zero-based index of the
            // clicked lamp.
            isBackToDefault = IsBackToDefault(e.Value - 1);
            LampCurrentlyTesting = e.Value;

            Datapoint dpStatus = module.CreateDatapoint(lamps[LampCurrentlyTesting - 1].vdsid_Status);
            dpStatus.UpdateAttributes(DatapointAttributes.DatapointAttributeTimeTag | DatapointAttributes.DatapointAttributeMathTag);
            currentLampStatus = dpStatus.ValueWithUnit;
            // Each enum item whose text is not a case-insensitive prefix of the current status
            // overwrites hiFormat with its id, so the last such item wins. Example with items
            // (0,"Off"),(1,"On"): status "Off" gives "1", and status "On" gives "0". If every item
            // matches, hiFormat stays empty.
            foreach (var enumItem in lamps[LampCurrentlyTesting - 1].lampEnum)
            {
                if (!currentLampStatus.ToUpper().StartsWith(enumItem.Value.ToUpper()))
                {
                    int id = enumItem.Id;
                    hiFormat = id.ToString();
                }
            }
            {//Command|VDSID lamp ECU|HI format|Back To Default boolean(1 or 0)
                // Example: an ECU id of 42, hiFormat "1" and isBackToDefault true produce "<Answer
                // code>§42§1§1".
                string commandString = ((Int16)Command.Answer) + "§" + lamps[LampCurrentlyTesting - 1].vdsid_ECU + "§" + hiFormat + "§" + Convert.ToInt32(isBackToDefault).ToString();
                module.SendMessageResponse((Int16)Communication.Command.Answer, commandString);
            }
        }

        /// <summary>
        /// Every received datapoint is pushed to the associated-parameter area. A datapoint whose
        /// id equals a lamp's status id also updates that lamp's image at the lamp's own index.
        /// </summary>
        private void module_DatapointReceived(object sender, DatapointReceivedEventArgs e)
        {
            e.Datapoint.UpdateAttributes(DatapointAttributes.DatapointAttributeMathTag | DatapointAttributes.DatapointAttributeTimeTag);

            RootWorkItem.Invoke((Action)
            (delegate { view.UpdateDatapointValueInAssociatedParameter(e.Datapoint); }));


            if (lamps.Count > 0)
            {
                foreach (var lamp in lamps)
                {
                    if (e.Datapoint.Id == lamp.vdsid_Status)
                    {
                        RootWorkItem.Invoke((Action)
                        (delegate
                        {
                            view.SetLampStatusAndLampImage(lamp.index, e.Datapoint.ValueWithUnit);
                        }));
                    }
                }
            }
        }

        /// <summary>
        /// Gets the list from the view on the Invoke path and keeps all of it in subscribedDps.
        /// Only the entries the module has not yet subscribed are refreshed, shown and subscribed
        /// in one batch. A null or empty list does nothing.
        /// </summary>
        private void view_SubscribeAssociatedDPs(object sender, EventArgs e)
        {
            RootWorkItem.Invoke((Action)
            (delegate
            {
                subscribedDps = view.GetDatapointsToSubscribe();

            }));

            if (subscribedDps != null && subscribedDps.Count > 0)
            {
                List<Datapoint> temp = new List<Datapoint>();

                foreach (var dp in subscribedDps)
                {
                    if (!module.SubscribedDatapoints.Contains(dp))
                    {
                        dp.UpdateAttributes(DatapointAttributes.DatapointAttributeMathTag | DatapointAttributes.DatapointAttributeTimeTag);
                        RootWorkItem.Invoke((Action)
                        (delegate { view.UpdateDatapointValueInAssociatedParameter(dp); }));
                        temp.Add(dp);
                    }
                }
                module.SubscribeDatapoints(temp);
            }
        }

        /// <summary>
        /// Hands the full subscribedDps list to the module and then empties it. A second call finds
        /// the list empty and does nothing.
        /// </summary>
        private void view_UnsubscribeAssosicatedDPs(object sender, EventArgs e)
        {
            if (subscribedDps != null && subscribedDps.Count > 0)
            {
                module.UnsubscribeDatapoints(subscribedDps);
                subscribedDps.Clear();
            }
        }
        #endregion

        /// <summary>
        /// Refreshes descriptions and attributes of each parameter and shows it in the view. The
        /// returned count is what makes the start handler subscribe associated datapoints. It
        /// returns 0 when associatedDps is null or empty.
        /// </summary>
        public int GetAssociatedParameters(int associatedCatId)
        {
            IList<Datapoint> dps = new List<Datapoint>();
            if (associatedDps != null && associatedDps.Count > 0)
            {
                //The datapoints are copied into a new list so that the
                //"associatedDps" collection can change while this list is processed.
                foreach (var dp in associatedDps)
                {
                    dps.Add(dp);
                }
            }

            if (dps.Count > 0)
            {
                foreach (var dp in dps)
                {
                    dp.UpdateDescriptions();
                    dp.UpdateAttributes(DatapointAttributes.DatapointAttributeMathTag | DatapointAttributes.DatapointAttributeTimeTag);

                    RootWorkItem.Invoke((Action)
                    (delegate
                    {
                        view.ShowParameters(dp);
                    }));

                }
            }
            return dps.Count;
        }

        #region MessageHandler
        /// <summary>
        /// Reads fixed positions of the whole message array, not positions relative to a cursor: 2
        /// is the component name, 3 the fault text, 4 the button code and 5 the icon code. Empty
        /// fault text falls back to the "TestUnknownErrorMessage" resource. An empty icon field
        /// falls back to the Error icon.
        /// </summary>
        void HandleSendMessageError(string[] subString)
        {
            int field = 2;
            string componentName = subString[field++];
            string faultMessage = subString[field++];
            if (string.IsNullOrEmpty(faultMessage))
            {
                faultMessage = commonResourceManager.GetString("TestUnknownErrorMessage");
            }

            int buttons = int.Parse(subString[field++]);
            int icon = String.IsNullOrEmpty(subString[field]) ? (int)DefaultMessageBoxIcon.Error : int.Parse(subString[field]);
            int result = 0;
            // Shown as "component : fault", for example "Engine : Timeout".
            string displayMessage = string.Format("{0} : {1}", componentName, faultMessage);

            RootWorkItem.Invoke((Action)
              (delegate
              {
                  view.HideBusyMessage();
                  result = view.ShowMessage(displayMessage, buttons, icon);
                  view.QuitButtonEnabled = true;
              }));
        }

        /// <summary>
        /// Reads no fields and does not move fieldIndex. It only hides the busy message and
        /// re-enables Quit.
        /// </summary>
        void HandleFailureMessage(String[] fields, ref int fieldIndex)
        {
            RootWorkItem.Invoke((Action)
              (delegate
              {
                  view.HideBusyMessage();
                  view.QuitButtonEnabled = true;
              }));
        }

        /// <summary>
        /// Reads the current lamp's status again only when LampCurrentlyTesting is a valid
        /// one-based number. Quit is enabled in every case.
        /// </summary>
        private void HandleSuccessMessage(String[] fields, ref int fieldIndex)
        {
            if (LampCurrentlyTesting > 0 && LampCurrentlyTesting <= numberOfLamp)
            {
                Datapoint dp = module.CreateDatapoint(lamps[LampCurrentlyTesting - 1].vdsid_Status);
                dp.UpdateAttributes(DatapointAttributes.DatapointAttributeTimeTag | DatapointAttributes.DatapointAttributeMathTag);
                string value = dp.ValueWithUnit;
            }
            RootWorkItem.Invoke((Action)(delegate { view.QuitButtonEnabled = true; }));
        }

        /// <summary>
        /// Fields are read with pre-increment, so the first value comes from fieldIndex+1, and
        /// fieldIndex ends on the last field consumed. Layout: test datapoint id, category id, test
        /// id, lamp count, then for each lamp its ECU id, status id, enum count and that many
        /// id/text pairs.
        /// </summary>
        private void HandleStartTestMessage(String[] fields, ref int fieldIndex)
        {
            m_lVDSID = UInt32.Parse(fields[++fieldIndex]);
            m_associatedCategoryId = Int32.Parse(fields[++fieldIndex]);
            m_testID = Int32.Parse(fields[++fieldIndex]);

            numberOfLamp = Int32.Parse(fields[++fieldIndex]);
            int i, numEnum;
            // With zero or a negative count, nothing is built or subscribed and fieldIndex stays
            // on the count field.
            if (numberOfLamp < 1)
            {
                return;
            }
            int totalLamps = numberOfLamp;
            //There are max of 10 lamps to display
            if (numberOfLamp > 10)
            {
                numberOfLamp = 10;
            }

            //This method analyzes all the lamps that are loaded
            //and divide the area so that each lamp can be easily shown. 
            RootWorkItem.Invoke((Action)
            (delegate
                {
                    view.SetNumberOfLamp(numberOfLamp);
                    view.GenerateLamps();
                }));
            // Example: a lamp with two enum items consumes 3 + 2×2 = 7 fields.
            for (i = 0; i < numberOfLamp; i++)
            {
                Lamp lamp;
                Datapoint datapointStatus, datapointECU;
                lamp = new Lamp(i);
                lamp.vdsid_ECU = UInt32.Parse(fields[++fieldIndex]);
                lamp.vdsid_Status = UInt32.Parse(fields[++fieldIndex]);
                //The Enumeration might be ignored by the application, 
                //if ECU is sinding the data in a different format than IQ expects
                numEnum = Int32.Parse(fields[++fieldIndex]);
                for (int j = 0; j < numEnum; j++)
                {
                    lamp.lampEnum.Add(new EnumItem(Int32.Parse(fields[++fieldIndex]), fields[++fieldIndex]));
                }
                lamps.Add(lamp);

                RootWorkItem.Invoke((Action)
                (delegate
                {
                    view.AssignImageForButton(GetImageAttribute(lamp.vdsid_ECU, i), i);
                }));

                // The default status is read here, at load time, so later clicks compare against
                // the value seen when the test started.
                datapointStatus = module.CreateDatapoint(lamp.vdsid_Status);
                datapointStatus.UpdateAttributes(DatapointAttributes.DatapointAttributeTimeTag | DatapointAttributes.DatapointAttributeMathTag);
                lampsDefaultStatus.Add(datapointStatus.ValueWithUnit);
                if (!statusDatapoints.Contains(datapointStatus))
                    statusDatapoints.Add(datapointStatus);

                datapointECU = module.CreateDatapoint(lamp.vdsid_ECU);
                datapointECU.UpdateDescriptions();

                RootWorkItem.Invoke((Action)
                (delegate
                {
                    view.SetLampDescription(i, datapointECU.LongDescription);
                    view.SetLampStatusAndLampImage(i, datapointStatus.ValueWithUnit);
                }));
            }
            // Fields of lamps beyond the displayed maximum are read past without being shown.
            for (i = numberOfLamp; i < totalLamps; i++)
            {
                fieldIndex += 2;
                numEnum = Int32.Parse(fields[++fieldIndex]);
                fieldIndex += 2 * numEnum;
            }
            //Subscribe to all datapoints...
            module.SubscribeDatapoints(statusDatapoints);

            
            /**
            *  Incoming XVDS datapoints event handler
            *  Subscribe to the "DatapointReceived" event
            */
            module.DatapointReceived += module_DatapointReceived;

            /**
             * Add extra parameters to be shown from the engine
             */
            if (GetAssociatedParameters(m_associatedCategoryId) > 0)
            {
                view_SubscribeAssociatedDPs(null, null);
            }


            // Looks up the test's own datapoint so its long description can become the view's test
            // name before the final control changes.
            datapointTest = module.CreateDatapoint(m_lVDSID);
            datapointTest.UpdateDescriptions();
            if (datapointTest != null)
            {
                datapointTest.UpdateAttributes(DatapointAttributes.DatapointAttributeMathTag | DatapointAttributes.DatapointAttributeTimeTag);
                datapointTest.UpdateDescriptions();

                RootWorkItem.Invoke((Action)
                            (delegate
                            {
                                view.TestName = datapointTest.LongDescription;
                                view.DoFinalControlChanges();
                            }));
            }
        }

        /// <summary>
        /// Parses the ECU datapoint's reference URL as '§'-separated name=value pairs and returns
        /// the value of the first "Image" entry. For "Image=LampRed§Size=2" it returns "LampRed".
        /// It returns an empty string when no datapoint is created, and "DefaultPlainImage" when no
        /// Image entry exists.
        /// </summary>
        private string GetImageAttribute(UInt32 vdsidECU, int indexLamp)
        {
            Datapoint datapoint = module.CreateDatapoint(vdsidECU);

            if (datapoint == null)
                return string.Empty;

            datapoint.UpdateAttributes(DatapointAttributes.DatapointAttributeReferenceUrlTag);

            // Get the reference URL
            string strRefUrl = datapoint.ReferenceUrl;

            // Split attributes by '§'
            string[] arrAttributes = strRefUrl.Split(new char[] { '§' });
            string[] arrSplit;
            string attributeName;
            string attributeValue;

            // Go over the array (normaly only one item in the array)
            foreach (string attr in arrAttributes)
            {
                // Verify the string isn't empty
                if (!string.IsNullOrEmpty(attr))
                {
                    arrSplit = attr.Split(new char[] { '=' });
                    attributeName = arrSplit[0];
                    attributeValue = arrSplit[1];

                    // We are only interested here in the IMAGE attribute
                    if (attributeName == "Image")
                    {
                        return attributeValue;
                    }
                }
            }

            // Return this value when no image is found...
            return "DefaultPlainImage";
        }

        #endregion
        /*
         * Status has following liking of values:
         * 1. Any number or characters should be used to indicate the value of the status
         * 2. If the ECU uses '--' or RTSR 'NA" as the value of the status
         * 3. Status expects a keyword'ATC' be able to show vehicle attention needed notification
         *      status = 'ATCLampOn'. If the status is 'ATCLampNA' it will be treated as an normal status
         */
        public bool statusNotAvailable(string status)
        {
            // Matching is case-insensitive and ignores surrounding whitespace, so " na " and "n/a"
            // both count as not available.
            string trimStatus = status.ToUpper().Trim();
            if (trimStatus.Equals("--") || trimStatus.Equals("N/A") || trimStatus.Equals("NA"))
                return true;
            return false;
        }

        public bool isATCLamp(string status)
        {
            // True for any status containing "ATC" in any case and at any position, for example
            // "atcLampOn".
            string trimStatus = status.ToUpper().Trim();
            if (trimStatus.Contains("ATC"))
            {
                return true;
            }
            return false;
        }
        #endregion

        #region IGenericPresenter Interface
        //Indicators need to address all messages from iQDevice
        public void ParseMessage(string message)
        {
            // Remove the last '§'
            message = message.TrimEnd(new char[] { '§' });
            // A message made only of '§' characters is ignored.
            if (string.IsNullOrEmpty(message))
                return;

            // Split full message into string array
            string[] fields = XvdsClient.SplitXvdsMessage(message);
            if (fields.Length == 0 || string.IsNullOrEmpty(fields[0]))
                return;

            // Needed as pointer in array
            int iField = 0;
            iField = 0;
            // Each pass reads a command code and hands the cursor to a handler. Handlers that
            // consume fields leave iField at their last field or past it.
            while (iField < fields.Length)
            {
                int command = int.Parse(fields[iField++]);
                switch (command)
                {
                    case (int)TestCommand.Start:
                        {
                            HandleStartTestMessage(fields, ref iField);
                            // Moves from the last field the start handler read to the next command
                            // code.
                            iField++;
                            break;
                        }
                    //Success message does not need further processing at Presenter level.
                    case (int)TestCommand.Success:
                        {
                            // The success and failure handlers do not move iField, so the next
                            // pass reads the field right after this command as a command code.
                            HandleSuccessMessage(fields, ref iField);

                            break;
                        }

                    //Failure does not need further processing at Presenter level.
                    case (int)TestCommand.Failure:
                        {
                            HandleFailureMessage(fields, ref iField);

                            break;
                        }

                    //Error messages
                    case (int)TestCommand.SendMessageError:
                        {
                            HandleSendMessageError(fields);
                            // The handler reads fields 2 to 5; move past them.
                            iField += 5;
                            break;
                        }

                    default:
                        {
                            if (iField < fields.Length)
                            {
                                // Passes everything after the command code to the view. The view
                                // returns how many fields it used, and that moves the cursor on.
                                // The command read has already advanced iField, so the loop still
                                // ends if the view returns 0.
                                string[] data = new string[fields.Length - iField];
                                Array.Copy(fields, iField, data, 0, fields.Length - iField);
                                int dataSize = 0;

                                RootWorkItem.Invoke((Action)
                                (delegate
                                {
                                    dataSize = view.ProcessWorkItem((Int16)command, data);
                                }));

                                iField += dataSize;

                            }
                            break;
                        }

                }
            }


        }

        #region IDisposable Members
        public void Dispose()
        {
            // Runs first so no datapoint event reaches the view or lists while they are being
            // cleared.
            DetachEventHandlers();

            //Subscribe and unsubscribe must be in the same thread. Somewhere in the
            //main thread, subscribe is called, then it must unsubscribe in the main
            //thread.
            //Since multiple scenario in the old code that subscribe whatever
            //in the main thread, the below code is adding 
            //extra code to make the unsubscribe action happens in the main thread
            if (subscribedDps != null && subscribedDps.Count > 0)
            {
                module.UnsubscribeDatapoints(subscribedDps);
                
                subscribedDps.Clear();
                // The lists are set to null after clearing, so a second Dispose skips these
                // blocks.
                subscribedDps = null;
            }

            if (statusDatapoints != null && statusDatapoints.Count() > 0)
            {
                module.UnsubscribeDatapoints(statusDatapoints);
                statusDatapoints.Clear();
                statusDatapoints = null;
            }

            if (lamps != null && lamps.Count > 0)
            {
                lamps.Clear();
                lamps = null;
            }

            // Closing the view happens last, through Invoke like other view access, after every
            // subscription has been released.
            RootWorkItem.Invoke((Action)
              (delegate { Utility.CloseView(view as ISmartPart); }));
        }

        #endregion
        #endregion
    }
}
