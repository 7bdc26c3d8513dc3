using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.IQ.Xvds;
using System.Reflection;
using Dorvodor.Prolink.Generic.Model;
using Dorvodor.IQ.AlphaControls;
using OpenNETCF.IoC;
using Dorvodor.IQ.TouchControls;
using Dorvodor.IQ.PluginSupport;
using Dorvodor.Presenter.Generic.Views;
using Dorvodor.Ultra.Plugin.Base.Views;
using Dorvodor.Prolink.Controls;
using Dorvodor.CE.Drawing;
using System.Threading;

namespace Dorvodor.Prolink.Generic.Views
{
    public partial class GenericLampTestView : GenericView, ILampTestView
    {

        private const int MaxLampsSupported = 6;
        private const int ScreenWidth = 800;

        private const int ButtonWidth = 90;
        private const int ButtonHeight = 90;

        private const int LabelWidth = 120;
        private const int LabelHeight = 45;

        private const int LabelNameYPosition = 35;
        private const int ButtonYPosition = 82;
        private const int LabelStatusYPosition = 175;

        private int numberOfLamp = 0;
        private List<LampModel> lamps = new List<LampModel>(MaxLampsSupported);

        // lamp name label
        private ProlinkLabel[] labelLampNames;

        // lamp status label
        private ProlinkLabel[] labelLampStatus;

        // lamp button
        private AlphaImageButton[] buttonLamps;

        // If true then No Exit displayed at the end of the lamp test
        private bool displayNoExit = false;

        // Used to delay after displaying No Exit message at end of the lamp test
        private int delayOnExit = 0;

        // The message used to displayed the reason you can't exit
        private string exitMessage = string.Empty;

        /// <summary>
        /// Creates an instance of the LampTestView
        /// </summary>
        public GenericLampTestView()
        {
            InitializeComponent();

            // Pre-filling all six models keeps lamps[0..5] valid before the count is known.
            // AssignImageForButton can therefore run for any index below MaxLampsSupported.
            for (int i = 0; i < MaxLampsSupported; i++)
            {
                lamps.Add(new LampModel());
            }
        }

        /// <summary>
        /// buttonLamp click event.. Sends the index of the clicked lamp button,
        /// Offset 1.  In this case Lamp1 will be Zero but sent as 1 for client server simplicity
        /// </summary>
        /// <param name="sender">The object that invoked this operation.</param>
        /// <param name="e">Data for this event.</param>
        private void buttonLamp_Click(object sender, EventArgs e)
        {
            // Without a subscriber a tap does nothing.
            if (null != ButtonLampClicked)
            {
                AlphaImageButton button = sender as AlphaImageButton;

                LampModel lampModel = (LampModel) button.Tag;

                // Buttons are tagged with lamps[i], so the model's position in lamps is the
                // button's 0-based index. The event reports it 1-based, with a null sender.
                int buttonIndex = lamps.IndexOf(lampModel);
                ButtonLampClicked(null, new GenericEventArgs<int>(buttonIndex + 1));
            }
        }

        /// <summary>
        /// buttonQuitTest click event.
        /// </summary>
        /// <param name="sender">The object that invoked this operation.</param>
        /// <param name="e">Data for this event.</param>
        private void buttonQuitTest_Click(object sender, EventArgs e)
        {

            // Check to see if we have to display the exit message (NO exit) or exit
            if (displayNoExit == true)
            {
                // Send the Busy message so we can display NO Exit... 
                base.ShowBusyMessage(exitMessage);

                // Delay so they can see the message
                Thread.Sleep(delayOnExit);

                base.HideBusyMessage();
            }

            // Lamps are disposed after the optional No Exit message, so quitting always releases
            // them.
            foreach (LampModel lamp in lamps)
            {
                lamp.Dispose();
            }

        }

        /// <summary>
        /// Info label "View Info", fires the ShowInfoText event
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void Info_Click(object sender, EventArgs e)
        {
            OnShowInfoText();
        }


        /// <summary>
        /// applies necessary changes after scrolling gets started
        /// in associatedParameter list
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void AssociatedParameters_VerticalScrollStarted(object sender, EventArgs e)
        {
            // Live updates stop while the list scrolls, since the visible range is changing.
            if (null != UnsubscribeAssociatedDatapoints)
            {
                UnsubscribeAssociatedDatapoints(this, e);
            }
        }

        /// <summary>
        /// applies necessary changes after scrolling gets ended
        /// in associatedParameter list
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void AssociatedParameters_VerticalScrollEnded(object sender, EventArgs e)
        {
            if (null != SubscribeAssociatedDataPoints)
            {
                // Subscribing again after scrolling lets GetDatapointsToSubscribe pick up the
                // newly visible rows.
                SubscribeAssociatedDataPoints(this, e);
            }
        }

        /// <summary>
        /// Calculate the position of the lamp labels and buttons equally distributed across screen.
        /// </summary>
        /// <param name="xPositionLabel">Label position array</param>
        /// <param name="xPositionButton">Button position array</param>
        private void CalculateLampControlPosition(ref int[] xPositionLabel, ref int[] xPositionButton)
        {
            // Gaps are equal with one more gap than lamps, using integer division. For 4 lamps:
            // (800 - 4*90) / 5 = 88, so buttons start at 88, 266, 444 and 622. For 6 lamps: 260 /
            // 7 = 37, the last button ends at 762, and the 2 pixels lost to rounding go to the
            // right margin.
            int xSpaceBetweenLamp = (ScreenWidth - (numberOfLamp * ButtonWidth)) / (numberOfLamp + 1);

            for (int i = 0; i < numberOfLamp; i++)
            {
                xPositionButton[i] = (xSpaceBetweenLamp * (i + 1)) + (ButtonWidth * i);
                // LabelHeight (45) equals half of ButtonWidth, so this centres each 120-wide label
                // over its 90-wide button: x + 45 - 60 = x - 15.
                xPositionLabel[i] = xPositionButton[i] + LabelHeight - (LabelWidth / 2);
            }
        }

        /// <summary>
        /// Generates and initializes the label and buttons for lamp with tags set to the the lamp index
        /// </summary>
        public void GenerateLamps()
        {
            // SetNumberOfLamp must run first. With zero or a negative count, the label and button
            // arrays stay null, so the setters below and command 107 must not run before a
            // successful call.
            if (numberOfLamp < 1)
                return;

            labelLampNames = new ProlinkLabel[numberOfLamp];
            labelLampStatus = new ProlinkLabel[numberOfLamp];

            buttonLamps = new AlphaImageButton[numberOfLamp];

            int[] xPosLabels = new int[numberOfLamp];
            int[] xPosButtons = new int[numberOfLamp];

            CalculateLampControlPosition(ref xPosLabels, ref xPosButtons);

            for (int i = 0; i < numberOfLamp; i++)
            {
                // instantiate new control objects
                labelLampNames[i] = new ProlinkLabel();
                labelLampStatus[i] = new ProlinkLabel();
                buttonLamps[i] = new AlphaImageButton();

                specialTestPanel1.Controls.Add(labelLampNames[i]);
                specialTestPanel1.Controls.Add(labelLampStatus[i]);
                specialTestPanel1.Controls.Add(buttonLamps[i]);

                // labelLampName[] properties
                labelLampNames[i].BackColor = Color.White;
                labelLampNames[i].Font = new Font("Arial", 12, FontStyle.Regular);
                labelLampNames[i].Location = new Point(xPosLabels[i], LabelNameYPosition);
                labelLampNames[i].Name = "labelLampName" + i;
                labelLampNames[i].Size = new Size(LabelWidth, LabelHeight);
                labelLampNames[i].Text = "Name";
                labelLampNames[i].TextAlign = ContentAlignmentEx.MiddleCenter;

                // labelLampStatus[] properties
                labelLampStatus[i].BackColor = Color.White;
                labelLampStatus[i].Font = new Font("Arial", 12, FontStyle.Regular);
                labelLampStatus[i].Location = new Point(xPosLabels[i], LabelStatusYPosition);
                labelLampStatus[i].Name = "labelLampStatus" + i;
                labelLampStatus[i].Size = new Size(LabelWidth, LabelHeight);
                labelLampStatus[i].Text = "Status";
                labelLampStatus[i].TextAlign = ContentAlignmentEx.MiddleCenter;
                labelLampStatus[i].Visible = true;

                // buttonLamps[] properties
                buttonLamps[i].Location = new Point(xPosButtons[i], ButtonYPosition); 
                buttonLamps[i].Name = "buttonLamps" + i;
                buttonLamps[i].Size = new Size(ButtonWidth, ButtonHeight);
                buttonLamps[i].BackColor = Color.FromArgb(64, 64, 64);
                // The click handler reads this Tag to find which lamp was tapped.
                buttonLamps[i].Tag = lamps[i];

                buttonLamps[i].Click += new EventHandler(buttonLamp_Click);
            }
        }

        /// <summary>
        /// Assign images for a button
        /// </summary>
        /// <param name="indexLamp">Index of the lamp</param>
        /// <param name="imageString">Name of the image</param>
        /// <returns>True if found the images, False otherwise</returns>
        public bool AssignImageForButton(string imageString, int indexLamp)
        {
            bool result = false;
            // A null imageString throws here. An empty one returns false and keeps the lamp's
            // previous images. The resource names resolve to "<assembly>.Resources.<name>_On.png"
            // and "_Off.png".
            if (imageString.Length > 0)
            {
                string projectName = Assembly.GetExecutingAssembly().GetName().Name;
                lamps[indexLamp].OnImage = AlphaImage.CreateFromResource(projectName + ".Resources." + imageString + "_On.png");
                lamps[indexLamp].OffImage = AlphaImage.CreateFromResource(projectName + ".Resources." + imageString + "_Off.png");
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Event will be fired when on scrolll function get called in associatedParameters list
        /// </summary>
        public event EventHandler SubscribeAssociatedDataPoints;

        /// <summary>
        /// Event will be fired when off scroll event get called in associatedParameters list
        /// </summary>
        public event EventHandler UnsubscribeAssociatedDatapoints;

        /// <summary>
        /// Event will be fired when Quit button get clicked.
        /// </summary>
        public event EventHandler ButtonQuitTestClicked;

        /// <summary>
        /// Event will be fired when lamp button gets clicked.
        /// </summary>
        public event EventHandler<GenericEventArgs<int>> ButtonLampClicked;

        /// <summary>
        /// Set the quicklist description as test name
        /// </summary>
        /// <param name="value">Test description</param>
        public void SetTestDescription(string value)
        {
            this.TestName = value;
        }

        /// <summary>
        /// Set the description for respective lamp
        /// </summary>
        /// <param name="indexLamp">Index of the lamp</param>
        /// <param name="receivedLampDescription">Lamp description</param>
        public void SetLampDescription(int indexLamp, string receivedLampDescription)
        {
            // Lamp indices here are 0-based, unlike the 1-based value sent on click. Out-of-range
            // indices are silently ignored.
            if ((indexLamp < this.numberOfLamp) && (indexLamp >= 0))
            {
                this.lamps[indexLamp].Description = receivedLampDescription;

                this.labelLampNames[indexLamp].Text = this.lamps[indexLamp].Description;
                // The status label is refreshed too, so a description that arrives after the
                // status does not leave "Status" on screen.
                this.labelLampStatus[indexLamp].Text = this.lamps[indexLamp].Status;
            }
        }

        /// <summary>
        /// Set the correct image for button tag
        /// </summary>
        /// <param name="indexLamp">Index of the lamp</param>
        /// <param name="receivedLampStatus">Lamp status</param>
        private void SetButtonImage(int indexLamp, string receivedLampStatus)
        {
            // Images must be assigned by AssignImageForButton beforehand, since the current
            // OnImage or OffImage is read at this moment.
            if (UseOnImage(receivedLampStatus))
            {
                this.buttonLamps[indexLamp].BackgroundImage = this.lamps[indexLamp].OnImage;
            }
            else
            {
                this.buttonLamps[indexLamp].BackgroundImage = this.lamps[indexLamp].OffImage;
            }
        }

        /// <summary>
        /// Determine whether the lampStatus means the onImage should be used
        /// </summary>
        /// <param name="receivedLampStatus">Lamp status</param>
        /// <returns>True if show onImage, False for offImage</returns>
        private bool UseOnImage(string receivedLampStatus)
        {
            if (string.IsNullOrEmpty(receivedLampStatus))
            {
                return false;
            }

            string status = receivedLampStatus.ToUpper().Trim();
            // Trimmed and upper-cased, so the match ignores case. "EN" is a prefix test, so
            // "Enabled" shows the on image. Any other text, including "OFF", shows the off image.
            if (status.Equals("ON") || status.StartsWith("EN") || status.Equals("ACTIVE") || status.Equals("CLOSED"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Set the correct image and textual status of the lamp
        /// </summary>
        /// <param name="indexLamp">Index of the lamp</param>
        /// <param name="receivedLampStatus">Lamp status</param>
        public void SetLampStatusAndLampImage(int indexLamp, string receivedLampStatus)
        {
            if ((indexLamp >= 0) && (indexLamp < this.numberOfLamp))
            {
                this.lamps[indexLamp].Status = receivedLampStatus;
                SetButtonImage(indexLamp, receivedLampStatus);

                // Assign received description and status values to the lamp labels.
                this.labelLampNames[indexLamp].Text = this.lamps[indexLamp].Description;
                this.labelLampStatus[indexLamp].Text = this.lamps[indexLamp].Status;
            }
        }

        /// <summary>
        /// Set the number of lamps for this test
        /// </summary>
        /// <param name="receivedNumberOfLamp">Number of lamp</param>
        public void SetNumberOfLamp(int receivedNumberOfLamp)
        {
            // Only the upper bound is clamped. A negative count passes through and makes
            // GenerateLamps do nothing.
            this.numberOfLamp = receivedNumberOfLamp > MaxLampsSupported ? MaxLampsSupported : receivedNumberOfLamp;
        }

        /// <summary>
        /// Get a list of datapoints for subscribing
        /// </summary>
        /// <returns>List of datapoints</returns>
        public IList<Datapoint> GetDatapointsToSubscribe()
        {
            IList<Datapoint> listOfDatapoints = new List<Datapoint>();
            // Only rows between TopIndex and BottomIndex are collected, matching the scroll
            // handlers that unsubscribe while scrolling and resubscribe once it ends.
            int top = AssociatedParameters.TopIndex;
            int bottom = AssociatedParameters.BottomIndex;
            for (int index = top; index <= bottom; index++)
            {
                // The placeholder row added by DoFinalControlChanges has a null Tag, so it
                // contributes a null entry here.
                listOfDatapoints.Add(AssociatedParameters.Items[index].Tag as Datapoint);
            }
            return listOfDatapoints;
        }

        /// <summary>
        /// Update datapoint value in associated parameter
        /// </summary>
        /// <param name="datapoint">Datapoint</param>
        public void UpdateDatapointValueInAssociatedParameter(Datapoint datapoint)
        {
            int top = AssociatedParameters.TopIndex;
            int bottom = AssociatedParameters.BottomIndex;
            for (int index = top; index <= bottom; index++)
            {
                if (index >= 0)
                {
                    ProlinkListItem item = (ProlinkListItem)AssociatedParameters.Items[index];

                    if (null != item)
                    {
                        Datapoint datapointTag = item.Tag as Datapoint;
                        // Rows are matched by Id and only the first match is updated. Rows with a
                        // null Tag, such as the placeholder, are skipped.
                        if (datapointTag != null && datapointTag.Id == datapoint.Id)
                        {
                            // This rewrites the value text that ShowParameters set when the row
                            // was added.
                            item.SubItems[1].Text = datapoint.ValueWithUnit;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows parameters associated with the quicklist
        /// </summary>
        /// <param name="datapoint">Datapoint to use</param>
        public void ShowParameters(Datapoint datapoint)
        {
            // BeginUpdate and EndUpdate bracket the add so the list redraws once per row.
            AssociatedParameters.BeginUpdate();

            ProlinkListItem lstItem = new ProlinkListItem(datapoint.LongDescription)
            {
                ShowSeparator = true,
                Tag = datapoint,
            };

            //To add subItems,Tag is very important:  Don't modify the datapoint.
            ProlinkListSubItem lstSubItem1 = new ProlinkListSubItem
            {
                Text = datapoint.ValueWithUnit,
            };
            lstItem.SubItems.Add(lstSubItem1);

            AssociatedParameters.Items.Add(lstItem);

            AssociatedParameters.EndUpdate();
        }


        /// <summary>
        /// Changes to be performed after all the lst coomand got executed from server
        /// </summary>
        public void DoFinalControlChanges()
        {
            const String NotAvailableMessage = "    No test related parameters available. Quick List parameters";

            // The placeholder is added only when no parameter rows exist. Its text is split across
            // the Parameters and Value columns, and its Tag is null.
            if (AssociatedParameters.Items.Count == 0)
            {
                AssociatedParameters.BeginUpdate();

                ProlinkListItem lstItem = new ProlinkListItem(NotAvailableMessage)
                {
                    ShowSeparator = true,
                    Tag = null,
                };

                ProlinkListSubItem lstSubItem1 = new ProlinkListSubItem
                {
                    Text = "could be displayed."
                };

                lstItem.SubItems.Add(lstSubItem1);

                AssociatedParameters.Items.Add(lstItem);

                AssociatedParameters.EndUpdate();
            }
        }

        /// <summary>
        /// Handle an incoming command from the server
        /// </summary>
        /// <param name="command">Command type</param>
        /// <param name="data">Data containing option information for the processing</param>
        /// <returns>The number of items taken from data</returns>
        public int ProcessWorkItem(short command, string[] data)
        {
            // The return value tells the caller how many entries of data this command consumed. It
            // is 1 for every command, including unknown ones that change nothing, except 210,
            // which consumes 3.
            int itemsTakenFromData = 1;

            switch ((TestCommand)command)
            {
                case TestCommand.SetControlsEnabled: //107
                    {
                        // Int32.Parse throws on non-numeric text. Any non-zero value enables the
                        // controls.
                        int onOff = Int32.Parse(data[0]);
                        bool enabled = (onOff == 0 ? false : true);

                        this.StartButtonEnabled = enabled;
                        this.QuitButtonEnabled = enabled;
                        // This needs GenerateLamps to have run, because buttonLamps is null until
                        // then.
                        foreach (AlphaImageButton button in buttonLamps)
                        {
                            button.Enabled = enabled;
                        }
                    }
                    break;

                case TestCommand.SetInstructionText: //103
                case TestCommand.SetInstructionTextNoOverride:  //208
                    {
                        string text = data[0];
                        // The search ignores case, and the tap hint is appended only to the ready
                        // message.
                        if (text.ToLower().Contains("ready to start"))
                            text = text + ". Tap the image to toggle.";
                        this.labelInstructionText.Text = text;
                    }
                    break;

                case TestCommand.SetDoNotDisplayNoExit:  //210
                    {
                        // Needed to do it this way since the no exit is stored as a binary
                        // if the data is zero then turn off otherwise turn it on.
                        int noExit = Int32.Parse(data[0]);
                        // Any non-zero value turns the No Exit message on.
                        this.displayNoExit = (noExit == 0 ? false : true);
                        // This command needs at least three entries: flag, message and delay in
                        // milliseconds.
                        this.exitMessage = data[1];
                        this.delayOnExit = Int32.Parse(data[2]);
                        itemsTakenFromData = 3;
                    }
                    break;

                // Accepted with no effect, and it still consumes one data entry.
                case TestCommand.AllowingHardwareUninitialization:  //209
                    {
                    }
                    break;
            }
            return itemsTakenFromData;
        }


        /// <summary>
        /// Clean any used resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is created by the designer and may be null.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
