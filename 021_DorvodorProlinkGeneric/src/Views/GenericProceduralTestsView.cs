/*
 * Runs a procedural test on screen: a two-column list of datapoints and their values, a progress
 * text, a pinwheel and an elapsed-time label driven by a one-second timer. Callers fill the list
 * with ShowParameters and push values through UpdateDatapointValues. The view raises
 * SubscribeAssociatedDataPoints and UnsubscribeAssociatedDatapoints so a listener can follow the
 * rows, and GetDatapointsToSubscribe answers with the visible rows, or with every row while
 * printing. The timer can stop itself under the piston-cooling rule, which depends on TimerDelay.
 * Clicking a row shows the injector valve pair stored for that row, and the Print button prints
 * every row as HTML.
 */
namespace Dorvodor.Prolink.Generic.Views
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using Dorvodor.IQ.SimpleHtml;
    using Dorvodor.IQ.TouchControls;
    using Dorvodor.IQ.Xvds;
    using Dorvodor.Presenter.Generic.Views;
    using Dorvodor.Prolink.Controls;
    using Dorvodor.Ultra.Plugin.Base.Views;

    /// <summary>
    /// View class for running procedural tests.
    /// </summary>
    public class GenericProceduralTestsView : GenericView, IProceduralTestsView
    {
        /// <summary>
        /// Internal class to simplify calls to TouchListItemClick
        /// </summary>
        private struct InjectorClickDP
        {
            /// <summary>
            /// Spill valve datapoint of one injector; the list position of this pair matches the
            /// list row clicked in AssociatedParameters_SubItemClicked.
            /// </summary>
            public Datapoint SpillValve;
            public Datapoint NeedleControlValve;

            /// <summary>
            /// Pairs the two valve datapoints of one injector in the order SpillValve,
            /// NeedleControlValve.
            /// </summary>
            public InjectorClickDP(Datapoint sv, Datapoint nv)
            {
                this.SpillValve = sv;
                this.NeedleControlValve = nv;
            }
        }

        /// <summary>
        /// Datapoints for injector clicking
        /// </summary>
        private List<InjectorClickDP> injectordps = new List<InjectorClickDP>();

        /// <summary>
        /// The components.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// Each row's Tag holds its Datapoint and its single added sub item holds the value text;
        /// several methods find rows by reading Tag back as a Datapoint.
        /// </summary>
        private ProlinkList AssociatedParameters;
        private global::System.Windows.Forms.Label labelProgressText;
        private ProlinkListColumnHeader prolinkListColumnHeader1;
        private ProlinkListColumnHeader prolinkListColumnHeader2;
        private ProlinkPinWheel prolinkPinWheel1;
        /// <summary>
        /// A Windows Forms timer, so its Tick runs on the UI thread; InitializeComponent sets a
        /// 1000 ms interval, so each tick counts one second.
        /// </summary>
        private System.Windows.Forms.Timer dpfTimer;
        private Label labelTimer;
        private ProlinkButton btnPrint;

        public bool pageLoaded = false;
        public bool timerHandling = false;
        /// <summary>
        /// Seconds counted by dpfTimer_Tick; UpdateTimer(true) resets it to zero.
        /// </summary>
        public int elapsedDPFTime = 0;
        /// <summary>
        /// Set by DoFinalControlChanges and cleared by the Start button; while false,
        /// piston-cooling handling stops the timer after tick 6.
        /// </summary>
        public bool TimerDelay = false;
        /// <summary>
        /// While true, GetDatapointsToSubscribe returns all rows instead of only the visible ones;
        /// btnPrint_Click sets it only for the length of a print.
        /// </summary>
        private bool printingAssociatedParam = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="GenericProceduralTestsView"/> class.
        /// </summary>
        public GenericProceduralTestsView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">The disposing.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the base class handles the rest.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }
        
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnPrint = new ProlinkButton();
            this.AssociatedParameters = new ProlinkList();
            this.prolinkListColumnHeader1 = new ProlinkListColumnHeader();
            this.prolinkListColumnHeader2 = new ProlinkListColumnHeader();
            this.labelProgressText = new System.Windows.Forms.Label();
            this.prolinkPinWheel1 = new ProlinkPinWheel();
            this.dpfTimer = new System.Windows.Forms.Timer();
            this.labelTimer = new System.Windows.Forms.Label();
            this.specialTestPanel1.SuspendLayout();
            this.SuspendLayout();
            this.btnPrint.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnPrint.Location = new System.Drawing.Point(487, 506);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(140, 48);
            this.btnPrint.TabIndex = 4;
            this.btnPrint.Text = "Print";
            this.btnPrint.Visible = false;
            this.btnPrint.Click += new EventHandler(btnPrint_Click);
            Info.Click += new EventHandler(Info_Click);
            // 
            // specialTestPanel1
            // 
            this.specialTestPanel1.Controls.Add(this.labelTimer);
            this.specialTestPanel1.Controls.Add(this.AssociatedParameters);
            this.specialTestPanel1.Controls.Add(this.prolinkPinWheel1);
            this.specialTestPanel1.Controls.Add(this.labelProgressText);
            this.specialTestPanel1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            // 
            // AssociatedParameters
            // 
            this.AssociatedParameters.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.AssociatedParameters.Columns.AddRange(new ProlinkListColumnHeader[] { this.prolinkListColumnHeader1, this.prolinkListColumnHeader2 });
            this.AssociatedParameters.BackColor = System.Drawing.Color.Cornsilk;
            this.AssociatedParameters.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.AssociatedParameters.ColumnHeight = 30;
            this.AssociatedParameters.HeaderFont = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.AssociatedParameters.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.AssociatedParameters.Location = new System.Drawing.Point(0, 211);
            this.AssociatedParameters.Name = "AssociatedParameters";
            this.AssociatedParameters.Size = new System.Drawing.Size(798, 285);
            this.AssociatedParameters.TabIndex = 2;
            this.AssociatedParameters.ValueMember = null;
            this.AssociatedParameters.DrawMode = Dorvodor.CE.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.AssociatedParameters.SubItemClicked += new TouchListSubItemClickedEventHandler(this.AssociatedParameters_SubItemClicked);
            this.AssociatedParameters.VerticalScrollEnded += new System.EventHandler(this.AssociatedParameters_VerticalScrollEnded);
            this.AssociatedParameters.VerticalScrollStarted += new System.EventHandler(this.AssociatedParameters_VerticalScrollStarted);
            // 
            // prolinkListColumnHeader1
            // 
            this.prolinkListColumnHeader1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.prolinkListColumnHeader1.Text = "Parameters";
            this.prolinkListColumnHeader1.Width = 450;
            this.prolinkListColumnHeader1.Spring = true;
            // 
            // prolinkListColumnHeader2
            // 
            this.prolinkListColumnHeader2.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.prolinkListColumnHeader2.Text = "Value";
            this.prolinkListColumnHeader2.Width = 345;
            // 
            // labelProgressText
            // 
            this.labelProgressText.Anchor = ((AnchorStyles)((AnchorStyles.Top
                        | AnchorStyles.Left)
                        | AnchorStyles.Right));
            this.labelProgressText.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.labelProgressText.Location = new System.Drawing.Point(19, 97);
            this.labelProgressText.Name = "labelProgressText";
            this.labelProgressText.Size = new System.Drawing.Size(649, 90);
            this.labelProgressText.Text = "Press Start to begin.";
            this.labelProgressText.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // prolinkPinWheel1
            // 
            this.prolinkPinWheel1.Location = new System.Drawing.Point(675, 97);
            this.prolinkPinWheel1.Name = "prolinkPinWheel1";
            this.prolinkPinWheel1.Size = new System.Drawing.Size(57, 48);
            this.prolinkPinWheel1.Visible = false;

            //
            // dpfTimer
            // 
            this.dpfTimer.Interval = 1000;
            this.dpfTimer.Tick += new System.EventHandler(this.dpfTimer_Tick);
            //
            // labelTimer
            // 
            this.labelTimer.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.labelTimer.Location = new System.Drawing.Point(521, 51);
            this.labelTimer.Name = "labelTimer";
            this.labelTimer.Size = new System.Drawing.Size(250, 20);
            this.labelTimer.Text = "00:00:00";
            this.labelTimer.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelTimer.Visible = false;
            // 
            // GenericProceduralTestsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.InfoButtonVisible = true;
            this.Name = "ProceduralTestsView";
            this.Controls.Add(this.btnPrint);
            this.specialTestPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            
        }
        #endregion
        
        /// <summary>
        /// Start button clicked
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The EventArgs.</param>
        protected override void buttonStartTest_Click(object sender, EventArgs e)
        {
            // Clears the flag before each run, so a new run uses the short stop again unless
            // DoFinalControlChanges is called during it.
            TimerDelay = false;
            base.buttonStartTest_Click(sender, e);
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            // Start and Quit stay disabled for the whole print and are enabled again at the end.
            StartButtonEnabled = false;
            QuitButtonEnabled = false;
            // With this flag set, a listener that calls GetDatapointsToSubscribe while handling
            // the event below gets every row, not just the visible range.
            printingAssociatedParam = true;
            if (this.SubscribeAssociatedDataPoints != null)
            {
                this.SubscribeAssociatedDataPoints(this, new EventArgs());
            }
            // Blocks the UI thread for two seconds between the subscribe request and reading the
            // values below.
            Thread.Sleep(2000);
            SimpleBrowser browser = new SimpleBrowser();
            StringBuilder sb = new StringBuilder();
            sb.Append("<html>");
            sb.Append("<header></header>");
            sb.Append("<body style=\"font-size: 16pt; color:black;font-family:Tahoma; background-color:white;overflow:auto;\">");
            sb.Append("<div>");
            sb.Append("<p>");
            // One line per row, "LongDescription - ValueWithUnit"; rows whose Tag is not a
            // Datapoint are skipped.
            foreach (ProlinkListItem item in AssociatedParameters.Items)
            {
                Datapoint dp = item.Tag as Datapoint;
                if (dp != null)
                {
                    // Descriptions and attributes are refreshed first, so the printed text uses
                    // the latest values.
                    dp.UpdateDescriptions();
                    dp.UpdateAttributes(DatapointAttributes.All);
                    sb.AppendFormat("{0} - {1}<br>", dp.LongDescription, dp.ValueWithUnit);
                }
            }
            sb.Append("</p>");
            sb.Append("</div>");
            sb.Append("</body>");
            sb.Append("</html>");
            // Stored in the inherited simpleBrowser field before PrintText is called with the same
            // instance.
            this.simpleBrowser = browser;
            this.simpleBrowser.Html = sb.ToString();

            PrintText(browser);
            // Clearing the flag and raising the event again gives the listener the visible range
            // once more.
            printingAssociatedParam = false;
            if (this.SubscribeAssociatedDataPoints != null)
            {
                this.SubscribeAssociatedDataPoints(this, new EventArgs());
            }
            StartButtonEnabled = true;
            QuitButtonEnabled = true; 
        }

        /// <summary>
        /// Vertical scrolling of the AssociatedParameters list ended
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The EventArgs.</param>
        private void AssociatedParameters_VerticalScrollEnded(object sender, EventArgs e)
        {
            // Runs with VerticalScrollStarted: subscriptions are dropped while scrolling and
            // requested again here, when TopIndex and BottomIndex describe the new visible rows.
            this.SubscribeAssociatedDataPoints(this, e);
        }


        /// <summary>
        /// Vertical scrolling of the AssociatedParameters list started
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The EventArgs.</param>
        private void AssociatedParameters_VerticalScrollStarted(object sender, EventArgs e)
        {
            this.UnsubscribeAssociatedDatapoints(this, e);
        }

        /// <summary>
        /// Info Button clicked
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The EventArgs</param>
        private void Info_Click(object sender, EventArgs e)
        {
            this.OnShowInfoText();
        }

        /// <summary>
        /// Event of dpfTimer.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The EventArgs.</param>
        private void dpfTimer_Tick(object sender, EventArgs e)
        {
            // Example: on the 75th tick, TimeSpan.FromSeconds(75) shows as 00:01:15.
            elapsedDPFTime++;
            TimeSpan ts = TimeSpan.FromSeconds(this.elapsedDPFTime);
            this.labelTimer.Text = ts.ToString();

            // The count and label update on every tick; only the stop rule depends on
            // TimerHandling.
            if (this.timerHandling)
            {
                TimerHandlingPistonCooling(this.elapsedDPFTime);
            }
        }

        /// <summary>
        /// AssociatedParameters List clicked
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The EventArgs</param>
        private void AssociatedParameters_SubItemClicked(object sender, TouchListSubItemClickedEventArgs e)
        {
            // Does nothing until SetInjectorstatusDatapoints has stored pairs; the clicked row
            // index picks the pair, so row 0 shows "Injector 1:".
            if (this.injectordps.Count > 0)
            {
                string text = "Injector " + (e.ItemIndex + 1) + ":\n";
                Datapoint sv = this.injectordps[e.ItemIndex].SpillValve;
                Datapoint nv = this.injectordps[e.ItemIndex].NeedleControlValve;

                // Both valves are refreshed before their description and value are read into the
                // status text.
                sv.UpdateDescriptions();
                sv.UpdateAttributes(DatapointAttributes.All);

                nv.UpdateDescriptions();
                nv.UpdateAttributes(DatapointAttributes.All);

                text += sv.LongDescription + " " + sv.ValueWithUnit + "\n";
                text += nv.LongDescription + " " + nv.ValueWithUnit + "\n";
                this.UpdateStatus(text);
                
            }

        }

        /// <summary>
        /// Event to subscribe associated datapoints.
        /// </summary>
        public event EventHandler SubscribeAssociatedDataPoints;

        /// <summary>
        /// Event to Unsubscribe associated datapoints.
        /// </summary>
        public event EventHandler UnsubscribeAssociatedDatapoints;

        /// <summary>
        /// Sets the test id.
        /// </summary>
        /// <param name="testId">The test id.</param>
        public void SetTestId(int testId)
        {
            
        }

        /// <summary>
        /// Gets or sets a value indicating whether [timer handling].
        /// </summary>
        /// <value><c>true</c> if [timer handling]; otherwise, <c>false</c>.</value>
        public bool TimerHandling
        {
            // Decides whether each timer tick goes through TimerHandlingPistonCooling.
            get { return this.timerHandling; }
            set { this.timerHandling = value; }
        }

        /// <summary>
        /// Gets or sets the value of timer.
        /// </summary>
        /// <value>The value of timer.</value>
        public string TimerValue
        {
            get
            {
                // A hidden label reads as empty, whatever text it still holds.
                if (!this.labelTimer.Visible)
                    return string.Empty;
                else
                    return this.labelTimer.Text;
            }
            set
            {
                // A null or empty value hides the label; any other text shows it.
                this.labelTimer.Visible = !string.IsNullOrEmpty(value);
                this.labelTimer.Text = value;
            }
        }

        /// <summary>
        /// Update the status of the procedural test.
        /// </summary>
        /// <param name="text">The text.</param>
        public void UpdateStatus(string text)
        {
            this.labelProgressText.Text = text;
        }
        /// <summary>
        /// Linear scan matching on Id, so two Datapoint objects with the same Id count as the same
        /// row; an empty list gives false.
        /// </summary>
        private bool DatapointIsInList(Datapoint datapoint)
        {
            ProlinkListItemCollection items = this.AssociatedParameters.Items;

            foreach (ProlinkListItem item in items)
            {
                if (datapoint.Id == (item.Tag as Datapoint).Id)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Show the related parameters associated with the test.
        /// </summary>
        /// <param name="datapoints">The datapoints.</param>
        public void ShowParameters(IList<Datapoint> datapoints)
        {
            // The list is shown on first use and stays visible afterwards.
            if (!this.AssociatedParameters.Visible)
            {
                this.AssociatedParameters.Visible = true;
            }

            // BeginUpdate and EndUpdate group the additions so the list repaints once.
            this.AssociatedParameters.BeginUpdate();
            // Rows are only appended: existing rows stay, and a datapoint whose Id is already
            // listed is skipped, so repeated calls with the same list add nothing.
            foreach (Datapoint dp in datapoints.Distinct())
            {
                if (!DatapointIsInList(dp))
                {
                    ProlinkListItem item = new ProlinkListItem(dp.LongDescription);
                    item.ShowSeparator = true;
                    item.Tag = dp;

                    ProlinkListItem li = item;
                    ProlinkListSubItem subItem = new ProlinkListSubItem();
                    // The value text is taken once here; later changes arrive through
                    // UpdateDatapointValues.
                    subItem.Text = dp.ValueWithUnit;
                    ProlinkListSubItem lis = subItem;
                    li.SubItems.Add(lis);

                    this.AssociatedParameters.Items.Add(li);
                }
            }
            this.AssociatedParameters.EndUpdate();
        }

        /// <summary>
        /// Associated datapoints to be subscribed for getting the value.
        /// </summary>
        /// <returns>Returns the list of datapoints which was shown.</returns>
        public IList<Datapoint> GetDatapointsToSubscribe()
        {
            IList<Datapoint> datapoints = new List<Datapoint>();

            int topIndex = 0;
            int bottomIndex = 0;
            // Normally only the visible range is returned. Example: TopIndex 3 and BottomIndex 8
            // give six datapoints.
            if (!printingAssociatedParam)
            {
                topIndex = AssociatedParameters.TopIndex;
                bottomIndex = AssociatedParameters.BottomIndex;
            }
            else
            {
                // While printing, every row is returned: ten rows give indices 0 to 9. An empty
                // list gives -1 as the bottom, so the loop adds nothing.
                topIndex = 0;
                bottomIndex = AssociatedParameters.Items.Count - 1;
            }
            for (int i = topIndex; i <= bottomIndex; i++)
            {
                datapoints.Add(AssociatedParameters.Items[i].Tag as Datapoint);
            }

            return datapoints;
        }

        /// <summary>
        /// Update values of datapoints.
        /// </summary>
        /// <param name="datapoint">The datapoint.</param>
        public void UpdateDatapointValues(Datapoint datapoint)
        {
            // Values for datapoints not in the list are ignored.
            if (!DatapointIsInList(datapoint))
                return;

            // Only visible rows are searched, so a value for a row scrolled out of view leaves its
            // text unchanged; the first row with a matching Id is updated.
            int topIndex = this.AssociatedParameters.TopIndex;
            int bottomIndex = this.AssociatedParameters.BottomIndex;
            for (int i = topIndex; i <= bottomIndex; i++)
            {
                ProlinkListItem item = this.AssociatedParameters.Items[i];
                Datapoint listPoint = item.Tag as Datapoint;
                if (listPoint != null && listPoint.Id == datapoint.Id)
                {
                    item.SubItems[1].Text = datapoint.ValueWithUnit;
                    return;
                }
            }
        }

        /// <summary>
        /// Update the pinwheel.
        /// </summary>
        /// <param name="startAnimation">Animation of the pinwheel.</param>
        public void UpdatePinWheel(bool startAnimation)
        {
            // Starting shows the pinwheel and animates it; stopping hides it and enables Quit
            // again.
            if (startAnimation)
            {
                this.prolinkPinWheel1.Visible = true;
                this.prolinkPinWheel1.StartAnimation();
            }
            else
            {
                this.prolinkPinWheel1.StopAnimation();
                this.prolinkPinWheel1.Visible = false;
                
                QuitButtonEnabled = true;
            }
        }

        /// <summary>
        /// Show the timer.
        /// </summary>
        /// <param name="showTimer">The show timer.</param>
        public void ShowTimer(bool showTimer)
        {
            // Only the label's visibility changes; the timer keeps running or stays stopped.
            this.labelTimer.Visible = showTimer;
        }

        /// <summary>
        /// Updates the timer.
        /// </summary>
        /// <param name="startTimer">The start timer.</param>
        public void UpdateTimer(bool startTimer)
        {
            // Stopping keeps elapsedDPFTime and the label text; only starting resets them to zero.
            this.dpfTimer.Enabled = startTimer;
            if (startTimer)
            {
                this.elapsedDPFTime = 0;
                this.labelTimer.Text = "00:00:00";
            }
        }

        /// <summary>
        /// Timer handling for piston cooling
        /// </summary>
        /// <param name="elapsedTime">The Elapsed time.</param>
        private void TimerHandlingPistonCooling(int elapsedTime)
        {
            // Ticks are whole seconds, so this stops the timer on the 7th tick unless
            // DoFinalControlChanges set TimerDelay first. This branch does not enable Start.
            if (elapsedTime > 6 && this.TimerDelay == false)
            {
                this.dpfTimer.Enabled = false;
            }

            // With TimerDelay set, the timer runs until the 59th tick, then stops and enables
            // Start.
            if (elapsedTime > 58)
            {
                this.dpfTimer.Enabled = false;
                StartButtonEnabled = true;
            }
        }

        /// <summary>
        /// Set the Pinwheel Visibility
        /// </summary>
        /// <param name="state">The state.</param>
        public void SetPinWheelVisible(bool state)
        {
            this.prolinkPinWheel1.Visible = state;
        }

        /// <summary>
        /// Do the final control changes after the signal has been achieved
        /// </summary>
        public void DoFinalControlChanges()
        {
            // Must be called before the 7th tick to keep the piston-cooling timer running to 59
            // seconds.
            this.TimerDelay = true;
        }

        public void ClearAllAssociatedDatapoints()
        {
        }

        /// <summary>
        /// Set the injector status datapoints list, which will be linked to Spill status valve and Needle valve state 
        /// </summary>
        /// <param name="statusDps">The status DataPoints.</param>
        public void SetInjectorstatusDatapoints(IList<Datapoint> statusDps)
        {
            // The first 6 datapoints are not used for this DP list;
            // the remaining ones are taken in pairs: SpillValve, NeedleControlValve
            for (int i = 6; i < statusDps.Count; i += 2)
            {
                // Example: 12 datapoints give pairs (6,7), (8,9) and (10,11), which become
                // injectors 1 to 3. Pairs are appended to any stored earlier, and an odd number of
                // entries after the first six would index past the end.
                InjectorClickDP dp = new InjectorClickDP(statusDps[i], statusDps[i + 1]); // SpillValve, NeedleControlValve
                this.injectordps.Add(dp);
            }
        }

        public void SetPrintDataPoints(IList<Datapoint> printList)
        {
            
        }

        public void EnablePrintButton(bool enabled)
        {

        }

        public void AddFaultCodes(List<string> faultNames)
        {

        }

        public void UpdateFaultCode(string name, bool state)
        {

        }
    }
}
