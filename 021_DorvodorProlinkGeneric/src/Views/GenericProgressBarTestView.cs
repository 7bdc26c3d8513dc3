/*
 * Drives a test screen that shows a message label, a progress bar and a two-column list of
 * datapoints with their values. The presenter talks to it through the interface events and through
 * ProcessWorkItem, which applies a command given as a short id plus a string array. Datapoints
 * enter the list through ShowParameters and are deduplicated by Id; UpdateDatapointValues
 * refreshes only rows currently scrolled into view. When list scrolling starts, the view raises
 * the unsubscribe event, and when it ends, the subscribe event, so a listener can pause value
 * updates while the list moves.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using OpenNETCF.IoC;
using Dorvodor.IQ.Xvds;
using Dorvodor.CE.Drawing;
using Dorvodor.Prolink.Controls;
using Dorvodor.Presenter.Plugin.Base.Model;
using Dorvodor.Presenter.Plugin.Base.Views;
using Dorvodor.Presenter.Generic.Views;

namespace Dorvodor.Prolink.Generic.Views
{
    public class GenericProgressBarTestView : Dorvodor.Ultra.Plugin.Base.Views.GenericView, IGenericProgressBarTestView
    {
        /// <summary>
        /// Exit-message settings stay off until SetDisplayOnExit is called, and no shown code
        /// resets them afterwards.
        /// </summary>
        private bool displayOnExit;
        private string messageExit = string.Empty;
        private int lifeTimeExit;

        /// <summary>
        /// Private backing events; the public event accessors in the interface region add and
        /// remove handlers on these.
        /// </summary>
        private event System.EventHandler SubscribeAssociatedData;
        private event System.EventHandler UnsubscribeAssociatedData;
        private event System.EventHandler StartButtonClick;
        private event System.EventHandler QuitButtonClick;
        private event System.ComponentModel.CancelEventHandler OnNavigateBack;

        private Dorvodor.Prolink.Controls.ProlinkList AssociatedParameters;
        private Dorvodor.Prolink.Controls.ProlinkListColumnHeader prolinkListColumnHeader1;
        private Dorvodor.Prolink.Controls.ProlinkListColumnHeader prolinkListColumnHeader2;
        private Dorvodor.Prolink.Controls.ProlinkProgressBar progressBar1;
        private Dorvodor.Prolink.Controls.ProlinkLabel label1;

        public GenericProgressBarTestView()
        {
            InitializeComponent();
        }

        protected override void buttonStartTest_Click(object sender, EventArgs e)
        {
            if (StartButtonClick != null)
            {
                this.StartButtonClick(this, new MultiTestEventArgs());
            }
        }

        protected override void buttonQuitTest_Click(object sender, EventArgs e)
        {
            if (QuitButtonClick != null)
            {
                // The busy message is shown, the calling thread is blocked for lifeTimeExit
                // milliseconds and the message is hidden, all before quit listeners run.
                if (displayOnExit)
                {
                    base.ShowBusyMessage(messageExit);

                    System.Threading.Thread.Sleep(lifeTimeExit);
                    base.HideBusyMessage();
                }

                QuitButtonClick(this, new MultiTestEventArgs());                
            }
        }

        private void Info_Click(object sender, EventArgs e)
        {
            OnShowInfoText();
        }

        private void AssociatedParameters_VerticalScrollEnded(object sender, System.EventArgs e)
        {
            // Scroll has ended, so listeners may resubscribe to the visible datapoints.
            SubscribeAssociatedData(this, e);
        }

        private void AssociatedParameters_VerticalScrollStarted(object sender, System.EventArgs e)
        {
            // Scroll is starting, so listeners can stop pushing values while rows move.
            UnsubscribeAssociatedData(this, e);
        }

        #region IGenericProgressBarTestView Members
        public event EventHandler SubscribeAssociatedDataPoints
        {
            add { this.SubscribeAssociatedData += value; }
            remove { this.SubscribeAssociatedData -= value; }
        }

        public event EventHandler UnsubscribeAssociatedDatapoints
        {
            add { this.UnsubscribeAssociatedData += value; }
            remove { this.UnsubscribeAssociatedData -= value; }
        }

        /// <summary>
        /// Enables the busy message shown on quit; time is passed to Thread.Sleep, so it is in
        /// milliseconds.
        /// </summary>
        public void SetDisplayOnExit(string message, int time)
        {
            displayOnExit = true;
            messageExit = message;
            lifeTimeExit = time;
        }

        /// <summary>
        /// Returns how many data entries the command used: 3 for SetProgressBar with at least three
        /// entries, otherwise 1, including for unknown ids, which change nothing.
        /// </summary>
        public int ProcessWorkItem(short commandID, string[] data)
        {
            int parametersNumber = 1;

            ExtendedTestCommands extendedCommandID = (ExtendedTestCommands)commandID;

            switch (extendedCommandID)
            {
                case ExtendedTestCommands.SetTextCommand:                    
                    label1.Text = data[(int)ExtendedTestParamPositions.SetStr];
                    break;

                case ExtendedTestCommands.SetStartButtonStatus:
                    // Any nonzero number enables the button (for example "2"), and non-numeric
                    // text makes int.Parse throw.
                    int status = int.Parse(data[(int)ExtendedTestParamPositions.ButtonStatus]);
                    StartButtonEnabled = status == 0 ? false : true;
                    break;

                case ExtendedTestCommands.SetQuitButtonStatus:
                    int stat = int.Parse(data[(int)ExtendedTestParamPositions.ButtonStatus]);
                    QuitButtonEnabled = stat == 0 ? false : true;
                    break;

                case ExtendedTestCommands.SetProgressBarVisibility:
                    // Reads the same ButtonStatus position as the button commands; the label is
                    // moved to top-left alignment while the bar is shown and back to middle-left
                    // when it is hidden.
                    bool visible = int.Parse(data[(int)ExtendedTestParamPositions.ButtonStatus]) == 0 ? false : true;
                    progressBar1.Visible = visible;
                    label1.TextAlign = visible ? ContentAlignmentEx.TopLeft : ContentAlignmentEx.MiddleLeft;
                    break;

                case ExtendedTestCommands.SetProgressBar:
                    {
                        // With fewer than three entries the bar is left untouched and the method
                        // returns 1.
                        if (data.Length >= 3)
                        {
                            int max = int.Parse(data[(int)ExtendedTestParamPositions.MaximumValue]);
                            int min = int.Parse(data[(int)ExtendedTestParamPositions.MinimumValue]);
                            int val = int.Parse(data[(int)ExtendedTestParamPositions.CurrentValue]);

                            // Maximum is assigned before Minimum, and the value is applied only
                            // when it falls inside the new range; for example, min 0, max 100 and
                            // val 150 keep the bar's previous value.
                            progressBar1.Maximum = max;
                            progressBar1.Minimum = min;

                            if (val >= progressBar1.Minimum && val <= progressBar1.Maximum)
                            {
                                progressBar1.Value = val;
                            }

                            parametersNumber = 3;
                        }
                    }
                    break;

                case ExtendedTestCommands.UpdateStartButtonText:                    
                    StartButtonText = data[(int)ExtendedTestParamPositions.SetStr];
                    break;

                case ExtendedTestCommands.UpdateQuitButtonText:
                    QuitButtonText = data[(int)ExtendedTestParamPositions.SetStr];
                    break;
            }

            return parametersNumber;
        }

        public void ShowParameters(IList<Datapoint> datapoints)
        {
            // The list starts hidden in InitializeComponent and becomes visible on the first call.
            if (!AssociatedParameters.Visible)
            {
                AssociatedParameters.Visible = true;
            }

            // BeginUpdate and EndUpdate bracket all additions to the list.
            AssociatedParameters.BeginUpdate();

            foreach (Datapoint datapoint in datapoints)
            {
                // Datapoints whose Id is already listed are skipped; each check scans every row,
                // so adding n points to m rows costs about n times m comparisons.
                if (!DatapointIsInList(datapoint))
                {
                    ProlinkListItem item = new ProlinkListItem(datapoint.LongDescription);
                    item.ShowSeparator = true;

                    // The Tag carries the datapoint so later lookups, subscriptions and value
                    // updates can match rows by Id.
                    item.Tag = datapoint;

                    ProlinkListSubItem subItem = new ProlinkListSubItem();
                    subItem.Text = datapoint.ValueWithUnit;

                    item.SubItems.Add(subItem);
                    AssociatedParameters.Items.Add(item);

                }
            }

            AssociatedParameters.EndUpdate();
        }

        /// <summary>
        /// Linear scan matching on Id; rows whose Tag is not a Datapoint are ignored.
        /// </summary>
        private bool DatapointIsInList(Datapoint datapoint)
        {
            foreach (ProlinkListItem item in AssociatedParameters.Items)
            {
                Datapoint datapoint1 = item.Tag as Datapoint;
                if (datapoint1 != null && datapoint.Id == datapoint1.Id)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Collects the datapoint of every row in list order, not only the visible ones; rows
        /// without a Datapoint tag are left out.
        /// </summary>
        public IList<Datapoint> GetDatapointsToSubscribe()
        {
            IList<Datapoint> list = new List<Datapoint>();
            int start = 0;
            int end = AssociatedParameters.Items.Count - 1;

            for (int i = start; i <= end; i++)
            {
                Datapoint item = AssociatedParameters.Items[i].Tag as Datapoint;

                if (item != null)
                {
                    list.Add(item);
                }
            }

            return list;
        }

        public void UpdateDatapointValues(Datapoint datapoint)
        {
            // Unknown datapoints are dropped without adding a row.
            if (!DatapointIsInList(datapoint))
            {
                return;
            }

            int topIndex = AssociatedParameters.TopIndex;
            int bottomIndex = AssociatedParameters.BottomIndex;

            // Only rows from TopIndex through BottomIndex are searched, so a datapoint scrolled
            // out of view keeps its old text.
            for (int i = topIndex; i <= bottomIndex; i++)
            {
                ProlinkListItem item = AssociatedParameters.Items[i];
                Datapoint datapointTag = item.Tag as Datapoint;

                if (datapointTag != null && datapointTag.Id == datapoint.Id)
                {
                    // Writes the value into sub-item 1 of the first row whose Id matches, then
                    // stops searching.
                    item.SubItems[1].Text = datapoint.ValueWithUnit;                    
                    break;
                }
            }
        }

        public event EventHandler StartTestButtonClicked
        {
            add { this.StartButtonClick += value; }
            remove { this.StartButtonClick -= value; }
        }

        public event EventHandler QuitTestButtonClicked
        {
            add { this.QuitButtonClick += value; }
            remove { this.QuitButtonClick -= value; }
        }

        public event System.ComponentModel.CancelEventHandler NavigateBack
        {
            add { this.OnNavigateBack += value; }
            remove { this.OnNavigateBack -= value; }
        }

        #endregion

        #region panel

        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Managed components are released only on an explicit dispose; the base class then
            // releases its own resources.
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Builds the child controls and places them in specialTestPanel1. Each SetChildIndex call
        /// moves a control to index 0, so after the four calls the order is Info,
        /// AssociatedParameters, progressBar1, label1.
        /// </summary>
        private void InitializeComponent()
        {
            this.AssociatedParameters = new Dorvodor.Prolink.Controls.ProlinkList();
            this.prolinkListColumnHeader1 = new Dorvodor.Prolink.Controls.ProlinkListColumnHeader();
            this.prolinkListColumnHeader2 = new Dorvodor.Prolink.Controls.ProlinkListColumnHeader();
            this.progressBar1 = new Dorvodor.Prolink.Controls.ProlinkProgressBar();
            this.label1 = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.specialTestPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Info
            // 
            this.Info.Click += new System.EventHandler(this.Info_Click);
            // 
            // buttonStartTest
            // 
            this.buttonStartTest.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            // 
            // buttonQuitTest
            // 
            this.buttonQuitTest.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            // 
            // specialTestPanel1
            // 
            this.specialTestPanel1.Controls.Add(this.AssociatedParameters);
            this.specialTestPanel1.Controls.Add(this.progressBar1);
            this.specialTestPanel1.Controls.Add(this.label1);
            this.specialTestPanel1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.specialTestPanel1.Controls.SetChildIndex(this.label1, 0);
            this.specialTestPanel1.Controls.SetChildIndex(this.progressBar1, 0);
            this.specialTestPanel1.Controls.SetChildIndex(this.AssociatedParameters, 0);
            this.specialTestPanel1.Controls.SetChildIndex(this.Info, 0);
            // 
            // AssociatedParameters
            // 
            this.AssociatedParameters.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.AssociatedParameters.BackColor = System.Drawing.Color.Cornsilk;
            this.AssociatedParameters.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.AssociatedParameters.ColumnHeight = 30;
            this.AssociatedParameters.Columns.AddRange(new Dorvodor.Prolink.Controls.ProlinkListColumnHeader[] {
            this.prolinkListColumnHeader1,
            this.prolinkListColumnHeader2});
            this.AssociatedParameters.HeaderFont = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.AssociatedParameters.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.AssociatedParameters.ItemHeight = 30;
            this.AssociatedParameters.Location = new System.Drawing.Point(2, 247);
            this.AssociatedParameters.Name = "AssociatedParameters";
            this.AssociatedParameters.Size = new System.Drawing.Size(798, 250);
            this.AssociatedParameters.TabIndex = 2;
            this.AssociatedParameters.ValueMember = null;
            this.AssociatedParameters.Visible = false;
            this.AssociatedParameters.VerticalScrollEnded += new System.EventHandler(this.AssociatedParameters_VerticalScrollEnded);
            this.AssociatedParameters.VerticalScrollStarted += new System.EventHandler(this.AssociatedParameters_VerticalScrollStarted);
            // 
            // prolinkListColumnHeader1
            // 
            this.prolinkListColumnHeader1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.prolinkListColumnHeader1.Spring = true;
            this.prolinkListColumnHeader1.Text = "Parameters";
            this.prolinkListColumnHeader1.Width = 450;
            // 
            // prolinkListColumnHeader2
            // 
            this.prolinkListColumnHeader2.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.prolinkListColumnHeader2.Text = "Value";
            this.prolinkListColumnHeader2.Width = 345;
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar1.Location = new System.Drawing.Point(58, 186);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(681, 41);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.BackColor = System.Drawing.Color.White;
            this.label1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(58, 53);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(681, 127);
            this.label1.TabIndex = 3;
            this.label1.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleLeft;
            // 
            // GenericProgressBarTestView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.InfoButtonVisible = true;
            this.Name = "GenericProgressBarTestView";
            this.specialTestPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

    }
}
