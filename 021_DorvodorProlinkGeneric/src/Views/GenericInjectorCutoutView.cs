using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Dorvodor.CE.Windows.Forms;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.TouchControls;
using Dorvodor.IQ.Xvds;
using Dorvodor.Presenter.Generic.Views;
using Dorvodor.Prolink.Controls;
using Dorvodor.Ultra.Plugin.Base.Views;
using GroupBox=Dorvodor.CE.Windows.Forms.GroupBoxEx;
using CheckBox=System.Windows.Forms.CheckBox;

namespace Dorvodor.Prolink.Generic.Views
{
    /// <summary>
    /// Provides the view for Injector Cutout functionality.
    /// </summary>
    /// <remarks>
    /// For historic reasons, there is a fair amount of complex code to support the use case where some
    /// Prolink SKUs should be allowed to test multi-cylinder cutout. This code has no effect unless
    /// you explicitly set TestAllowsMultiCylinderCutout on this class.
    /// </remarks>
    public class GenericInjectorCutoutView : GenericView, IInjectorCutoutView
    {
        #region Public Events

        /// <summary>
        /// Sends notification to the owner about changes to the Selected Datapoint (by user control)
        /// </summary>
        /// <remarks>
        /// Event subscribers will want to use UserSelectedDatapoint property in their handlers.
        /// </remarks>
        public event EventHandler UserSelectedDatapointChanged;

        #endregion

        #region Private Variables

        private bool autoCutoutRunning;
        private int minCutTime = 6;
        private int maxCutTime = 15;

        private string[] newInjectorLabels;
        private bool useDefaultInjectorLabels = true;
        private bool multiCylinderCutoutAllowed;
        /// <summary>
        /// Rows are appended in index order, so CylinderRows[i] is the row whose Tag is i.
        /// </summary>
        private List<CylinderRow> CylinderRows = new List<CylinderRow>();

        #endregion

        public event EventHandler EnableAllCylinders;

        #region User Control Created Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GenericInjectorCutoutView"/> class.
        /// </summary>
        public GenericInjectorCutoutView()
        {                        
            InitializeComponent();
            // -1 means no cylinder is selected. rdBtn_CheckedChanged and buttonStartTest_Click
            // both test for this value.
            SelectedCylinder = -1;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Sets the Cutout Time textbox to the given value and disables it.
        /// </summary>
        /// <param name="time">The time to display, as a string</param>
        public void SetFixedCutoutTime(string time)
        {
            txtCutoutTime.Text = time;
            txtCutoutTime.Enabled = false;
        }

        /// <summary>
        /// Sets the list of datapoints that will be displayed.
        /// </summary>
        /// <param name="datapoints">The datapoints.</param>
        public void SetDatapoints(IList<Datapoint> datapoints)
        {
            // BeginUpdate and EndUpdate batch the changes so the list repaints once.
            listDatapoints.BeginUpdate();
            listDatapoints.Items.Clear();

            foreach (Datapoint datapoint in datapoints)
            {
                if (datapoint == null)
                {
                    // Null entries get no list row but still count toward datapoints.Count below.
                    continue;
                }
                datapoint.UpdateDescriptions();
                datapoint.UpdateAttributes(DatapointAttributes.ShortDescription | DatapointAttributes.Value);

                ProlinkListItem item = new ProlinkListItem(datapoint.ShortDescription) { ShowSeparator = true, Tag = datapoint };
                // UpdateDatapoint writes new values to SubItems[1], which is the entry added here.
                item.SubItems.Add(datapoint.ValueWithUnit);
                listDatapoints.Items.Add(item);
            }

            listDatapoints.EndUpdate();

            // Changing SelectedIndex from -1 raises listDatapoints_SelectedIndexChanged, so
            // UserSelectedDatapointChanged subscribers receive the first datapoint.
            if (datapoints.Count > 0)
            {
                //Default the datalist selection to the first item - some implementations rely on this
                listDatapoints.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Sets the injector labels with the supplied string[] of labels.
        /// </summary>
        /// <remarks>
        /// Caller is required to ensure that the number of labels matches the 
        /// expected number of cylinders this pump supports.
        /// </remarks>
        /// <param name="newLabels">An array of strings representing the new labels for the injectors.</param>
        public void SetCylinderLabels(string[] newLabels)
        {
            // The labels take effect when rows are next built. A length different from the
            // cylinder count makes PopulateCylinderRows skip the layout.
            useDefaultInjectorLabels = false;
            newInjectorLabels = newLabels;
        }

        /// <summary>
        /// Gets the cylinder label at the specified index.
        /// NOTE: Caller is required to know the index of the cylinder
        /// they are looking for!
        /// </summary>
        /// <remarks>
        /// Throws an IndexOutOfRangeException.
        /// </remarks>
        /// <param name="i">The index to inspect.</param>
        /// <returns>A string representing the label of the selected cylinder.</returns>
        public string GetCylinderLabel(int i)
        {
            // The bound is the number of rows already built, not NumCylindersSupported, so every
            // index is rejected before the first paint.
            if (i < 0 || i >= CylinderRows.Count)
            {
                throw new IndexOutOfRangeException(); //We don't want to do nasty things if they are wrong about how many injectors there are.
            }

            return CylinderRows[i].Text;
        }

        /// <summary>
        /// Clears all cylinder attributes (and specifically average, 
        /// minimum and maximum fuel cutout values)
        /// </summary>
        public void ClearInjectorAttributes()
        {
            foreach (CylinderRow cylinderRow in CylinderRows)
            {
                cylinderRow.Reset();                
            }     
        }

        /// <summary>
        /// Updates (or rather, refreshes) the datapoint of the supplied data.
        /// </summary>
        /// <remarks>
        /// The datapoint is updated on match of the datapoint's unique id.
        /// NOTE: Datapoint ID must match with the datapoint expected by the presenter
        /// layer.
        /// </remarks>
        /// <example>
        ///  view.UpdateDatapoint(new Datapoint() { Id="1", ShortDescription = "N1", Value = "432.0" }
        ///  <code>
        ///   view.UpdateDatapoint(new Datapoint() { Id="1", ShortDescription = "N1", Value = "432.0" }
        ///  </code>
        /// </example>
        /// <param name="datapointToUpdate">
        /// The datapoint that needs its display refreshed (Id in particular)
        /// </param>
        public void UpdateDatapoint(Datapoint datapointToUpdate)
        {
            listDatapoints.BeginUpdate();
            foreach (ProlinkListItem item in listDatapoints.Items)
            {
                Datapoint datapointForRow = item.Tag as Datapoint;
                // Every row with a matching Id is updated. Only the value column changes; the
                // description stays as set in SetDatapoints.
                if (datapointForRow != null && datapointForRow.Id == datapointToUpdate.Id)
                {
                    item.SubItems[1].Text = datapointToUpdate.ValueWithUnit;
                }
            }
            listDatapoints.EndUpdate();
        }

        /// <summary>
        /// Sets the cut cylinder as visible to the user by updating the attributes of the 
        /// displayed cylinders as appropriate.
        /// </summary>
        /// <remarks>
        /// Used specifically when cutting one cylinders at a time. To clear the display, send a -1
        /// </remarks>
        /// <param name="cylinder">The current cylinder number (or -1 to clear the display)</param>
        public void SetCutCylinder(int cylinder)
        {
            if (multiCylinderCutoutAllowed && Mode==CutoutMode.Manual)
            {
                // Only this row changes. Here cylinder must be a real index, not -1, and its state
                // comes from DisableCylinder as set by the last row click.
                CylinderRows[cylinder].CylinderDisabled = DisableCylinder;
                return;
            }


            // -1 matches no row in the loop below, so every row is restored and DisableCylinder
            // becomes false. The loop needs CylinderRows to hold at least NumCylindersSupported
            // rows, and rows exist only after the first paint.
            DisableCylinder = cylinder == -1 ? false : true;

            for (int i = 0; i < NumCylindersSupported; i++)
            {
                CylinderRows[i].CylinderDisabled = (i == cylinder);
            }
        }

        /// <summary>
        /// Sets the visible progress indicator based on the current cylinder being cut.
        /// </summary>
        /// <param name="currentCylinder">An integer value that represent the cylinder currently being processed.</param>
        public void SetProgress(int currentCylinder)
        {
            // ProgressBar.Value must lie between Minimum (0 by default) and Maximum, which the
            // NumCylindersSupported setter sets to the cylinder count. A value outside that range
            // throws.
            progressBar2.Value = currentCylinder;
        }

        /// <summary>
        /// Sets the cylinder attributes.
        /// </summary>
        /// <remarks>
        /// Called to update the visible attributes of the average, minimum and maximum readings
        /// for the specified cylinder.
        /// </remarks>
        /// <example>
        /// SetCylinderAttributes(1, "12.500", "10.520000", "13.830000");
        /// </example>
        /// <param name="cylinder">The current cylinder to update.</param>
        /// <param name="average">A string representing the average datapoint value.</param>
        /// <param name="min">The minimum value.</param>
        /// <param name="max">The maximum value.</param>
        public void SetCylinderAttributes(int cylinder, string average, string min, string max)
        {
            CylinderRows[cylinder].SetAttributes(average, min, max);            
        }

       
        /// <summary>
        /// Displays an OK/Cancel type dialog.
        /// </summary>
        /// <param name="prompt">The text of the message dialog to display.</param>
        /// <returns>True if the user chose OK; otherwise, false.</returns>
        public bool ShowQuestionBox(string prompt)
        {
            /* 1 = OK, 48= Both Buttons*/
            return base.ShowMessage(prompt, 1, 48).Equals(1);
        }

        public void ShowPinWheel(bool value)
        {
        }

        public void UpdatePinWheel(bool startAnimation)
        {
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the minimum cut time, in seconds, allowed by the derived datacut.
        /// </summary>
        /// <value>The minimum cut time (in seconds)</value>
        public int MinCutoutTime
        {
            get
            {
                return minCutTime;
            }

            set
            {
                minCutTime = value;
                // Both setters rebuild the hint from both fields, so it always shows the current
                // pair. The defaults 6 and 15 match the designer text "(6 - 15 seconds)".
                prolinkLabel2.Text = String.Format("({0} - {1} seconds)", minCutTime, maxCutTime);
            }
        }

        /// <summary>
        /// Gets or sets the maximum cut time, in seconds, allowed by the derived datacut.
        /// </summary>
        /// <value>The maximum cut time (in seconds)</value>
        public int MaxCutoutTime
        {
            get
            {
                return maxCutTime;
            }

            set
            {
                maxCutTime = value;
                prolinkLabel2.Text = String.Format("({0} - {1} seconds)", minCutTime, maxCutTime);
            }
        }

        /// <summary>
        /// Sets the multi cylinder cutout allowed, for Prolink versions that support more than one cylinder.
        /// It also puts the UI into the right settings/cofiguration for the user to be able to cut more than 
        /// one cylinder at a time.
        /// </summary>
        ///  <example>
        ///   <code>
        ///   // Something like this in the presenter:
        ///   if (model.Pump.Status.EquipmentInformation.PinNumber.StartsWith("9424", StringComparison.OrdinalIgnoreCase))
        ///   {
        ///      // Prolink model 9424 should be allowed to run trim codes on multiple injectors at once.
        ///     View.TestAllowsMultiCylinderCutout = true;
        ///   } 
        ///   </code>
        ///  </example>
        public bool TestAllowsMultiCylinderCutout
        {
            set
            {
                // Read only in Manual mode, by SetCutCylinder and buttonStartTest_Click.
                multiCylinderCutoutAllowed = value;
            }
        }

        /// <summary>
        /// Gets a value indicating if the quick list (parameters) button is enabled.
        /// </summary>
        /// <value>A boolean value, false if not.</value>
        public bool QuickListButtonEnabled
        {
            get
            {
                return btnParameters.Enabled;
            }

            set
            {
                btnParameters.Enabled = value;
            }
        }

        /// <summary>
        /// Gets or sets the set inject header label.
        /// </summary>
        /// <remarks>
        /// NOTE: We set a setter ONLY, because of a bug in the layout/call that exists in the pump implementors.
        /// The fix is to get/set the Text property of the label directly on the panel - which defeats the object lifetime concept and the opportunity
        /// to unit test it.
        /// </remarks>
        /// <value>The set inject header label.</value>
        public string SetInjectorHeaderLabel
        {
            set
            {
                lblInjector.Text = value;
            }
        }
        #endregion

        #region Implementation of IInjectorCutoutView
        /// <summary>
        /// Gets or sets a value indicating whether this instance is auto cutout running.
        /// </summary>
        /// <value>
        /// A boolean value that is True if the Auto Cutout operation is currently running; otherwise, False.
        /// </value>
        public bool AutoCutoutRunning
        {
            get
            {
                return autoCutoutRunning;
            }
            set
            {
                autoCutoutRunning = value;
                // AutoCutoutRunning, Mode and TestAcceptingInput each reapply UpdateView. The
                // controls therefore reflect all three values, whichever is set last.
                UpdateView();
                    
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance can accept input from the user.
        /// </summary>
        /// <value>
        /// A boolean value that is True, if the view is in a state to accept user input, such as touch input
        /// When using different modes such as Auto Cutout or Stopping or displaying visual information that can't
        /// synchronized in a parallel proccess, the view can refuse touch input by setting this property to false/
        /// </value>
        public bool TestAcceptingInput 
        {
            set { testAcceptingInput = value; UpdateView(); }
        }

        /// <summary>
        /// Input is accepted by default until the presenter sets TestAcceptingInput to false.
        /// </summary>
        private bool testAcceptingInput = true;

        /// <summary>
        /// Gets or sets the number of cylinders supported by this instance of the Injector Cutout view.
        /// </summary>
        /// <value>
        /// An integer value that represents the numer of fuel injectors that can cut out for the current pump instance.
        /// </value>
        public int NumCylindersSupported
        {
            get
            {
                return numCylindersSupported;
            }
            set
            {
                numCylindersSupported = value;

                // Force a repaint now that the cylinder list has been changed as requested by the presenter.
                Invalidate();

                // This keeps the accepted progress range at 0 to the cylinder count. With six
                // cylinders, values 0 to 6 are valid.
                progressBar2.Maximum = NumCylindersSupported;
            }
        }

        private int numCylindersSupported;

        /// <summary>
        /// Gets the cutout time as integer value.
        /// </summary>
        /// <value>An integer value that represents the number of seconds the user wants to cutout for.</value>
        public int CutoutTime
        {
            get
            {
                int cutoutTime = 0;
                ParseHelper.TryParse(txtCutoutTime.Text, out cutoutTime);
                return cutoutTime;
            }
        }

        /// <summary>
        /// Sets the current user selected datapoint..
        /// </summary>
        /// <value>The user selected datapoint.</value>
        public Datapoint UserSelectedDatapoint { get; set; }

        /// <summary>
        /// Gets the selected cylinder for the Auto Cutout view.
        /// </summary>
        /// <value>
        /// An integer value that represents the currently selected cylinder for the Auto Cutout process.
        /// </value>
        public int SelectedCylinder { get; set; }

        /// <summary>
        /// Gets or sets if the cylinder is disabled.
        /// </summary>
        /// <value><c>True</c> if cylinder should be diabled; otherwise, <c>False</c>.</value>
        public bool DisableCylinder { get; set; }

        /// <summary>
        /// Gets or sets the New Operational Mode.
        /// </summary>
        /// <value>
        /// The current Cutout Mode; either automatic or manual.
        /// </value>
        public CutoutMode Mode
        {
            get
            {
                return mode;
            }

            set
            {
                mode = value;
                UpdateView();
            }
        }

        private CutoutMode mode;
       
        /// <summary>
        /// Sets the progress label.
        /// </summary>
        /// <value>
        /// The text shown in the progress label.
        /// </value>
        public string ProgressLabel
        {
            set 
            { 
                lblProgress.Text = value;

                if (OnProgressLabelChanged != null)
                {
                    OnProgressLabelChanged(value, new EventArgs());
                }
            }
        }

        /// <summary>
        /// An event handler to notify the view when and if the status of the 
        /// progress status has changed through No Test operation
        /// </summary>
        public event EventHandler OnProgressLabelChanged;

        /// <summary>
        /// Gets or sets a value indicating whether [has associated parameters].
        /// </summary>
        /// <value>
        /// A boolean value (default = true) that is true if the current pump has associated datapoints
        /// that the user can display whilst performing an operation. If the user can't display associated
        /// parameters, the button to do so is hidden.
        /// </value>
        public bool HasAssociatedParameters
        {
            set { btnParameters.Visible = value; } 
        }

        #endregion

        #region Private Methods

        private void PopulateCylinderRows(int numCylinders)
        {
            // The zero check stops height / numCylinders from dividing by zero. Controls[0] below
            // needs the header labels to be present.
            if (numCylinders == 0 ||
                panelCylinders == null || panelCylinders.Controls == null || panelCylinders.Controls.Count == 0 ||
                CylinderRows == null)
            {
                return;
            }

            // Rows already built for this cylinder count are kept as they are.
            if (CylinderRows.Count == numCylinders)
            {
                return;
            }

            foreach (CylinderRow oldRow in CylinderRows)
            {
                oldRow.Click -= new System.EventHandler(this.buttonStartTest_Click);
                panelCylinders.Controls.Remove(oldRow);
                oldRow.Dispose();
            }
            CylinderRows.Clear();

            // We don't want to do anything with the layout if the number of 
            // labels provided are different than the expected number of labels
            // for the number of injectors.
            if (!useDefaultInjectorLabels && newInjectorLabels.Length > 0 && numCylinders != newInjectorLabels.Length)
            {
                // If a custom label array's length differs from numCylinders, no rows are built at
                // all.
                return;
            }

            // To distribute across the space, we take the panel's height - the "header"
            int startingX = 0;
            // Controls[0] is lblMaximum, the first header label added to panelCylinders, so rows
            // start below the header. At designer sizes the header bottom is 12 + 28 = 40, leaving
            // 442 - 40 = 402 pixels. Six cylinders give a rowHeight of 67. Seven give 57, and
            // integer division leaves 3 pixels unused.
            int startingY = panelCylinders.Controls[0].Bottom;

            // Calculate the height of the remoaining space for the cylinder row list
            int height = panelCylinders.Height - startingY;

            // Footprint is the height of each cylinder row, distributed across the space allotted for this panel
            int rowHeight = height / numCylinders;

            for (int cylinderIndex = 0; cylinderIndex < numCylinders && startingY < panelCylinders.Height; cylinderIndex++)
            {
                // Tag holds the zero-based index. buttonStartTest_Click unboxes it with (Int32) to
                // set SelectedCylinder, so it must stay a boxed int. Even rows are white and odd
                // rows light grey.
                CylinderRow newCylinder = new CylinderRow()
                                              {
                                                  Text = useDefaultInjectorLabels ? String.Format("Injector {0}", cylinderIndex + 1) : newInjectorLabels[cylinderIndex],
                                                  BackColor = ((0 == cylinderIndex%2)) ? Color.White : Color.FromArgb(225, 225, 225),
                                                  Location = new Point(startingX, (startingY + (cylinderIndex * rowHeight))),
                                                  Size = new Size(522, rowHeight),
                                                  Tag = cylinderIndex
                                              };
                // Touching a row goes through the same handler as the start button. The row
                // becomes the sender of the base start event, and its Tag carries the cylinder
                // index.
                newCylinder.Click += new System.EventHandler(this.buttonStartTest_Click);
                panelCylinders.Controls.Add(newCylinder);

                // Update the state of cylinder rows that are currently enabled/visible.
                CylinderRows.Add(newCylinder);
            }
        }

        private void rdBtn_CheckedChanged(object sender, EventArgs e)
        {
            // This handler is wired to both radio buttons, so it can also run for the button being
            // unchecked. Mode is read from rdBtnAutomatic either way, so repeated calls give the
            // same result.
            Mode = rdBtnAutomatic.Checked ? CutoutMode.Automatic : CutoutMode.Manual;
            if (rdBtnManual.Checked)
            {
                ClearInjectorAttributes();
            }
            else if (rdBtnAutomatic.Checked)
            {
                // Only need to do this if the automatic mode is possible - which means a cylinder is selected
                if (SelectedCylinder > -1)
                {
                    // Raised only while a cylinder is still selected. SelectedCylinder is -1
                    // otherwise, as set in the constructor.
                    EnableAllCylinders(sender, e);
                }
            }
            // Setting ProgressLabel also raises OnProgressLabelChanged with the empty text.
            ProgressLabel = string.Empty;

            // Print is enabled only in Automatic mode.
            btnPrint.Enabled = (Mode == CutoutMode.Manual ? false : true);
        }

        /// <summary>
        /// Handled base class implementation of an injector being "selected" for a test operation.
        /// </summary>
        /// <param name="sender">The object from whither this request emanates</param>
        /// <param name="e">The arguments sent to this handler as part of the event</param>
        protected override void buttonStartTest_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.Control selectedControl = sender as System.Windows.Forms.Control;
            // A row click flips that row's cut state. Any other sender, such as the start button
            // whose Tag is -1, counts as a request to cut.
            CylinderRow selectedRow = selectedControl as CylinderRow;

            // First up, we handle some trim code updates here in the UI, if the 
            // pump/mode is suitable.
            DisableCylinder = selectedRow != null ? !selectedRow.CylinderDisabled : true;
            
            // If the dialog is allowed to release multi-cylinders, we always
            // want to make sure the view is refreshed
            ClearInjectorAttributes();

            if (multiCylinderCutoutAllowed && Mode == CutoutMode.Manual)
            {
                // In multi-cylinder Manual mode the clicked row is always reported, and
                // DisableCylinder says whether to cut or restore it. SetCutCylinder then applies
                // DisableCylinder to that row.
                SelectedCylinder = (Int32)selectedControl.Tag;
            }
            else
            {
                // In single-cylinder operation, clicking the row that is already cut clears the
                // selection to -1, and clicking any other row selects it. With the start button as
                // sender, its Tag of -1 also gives -1.
                SelectedCylinder = DisableCylinder ? (Int32)selectedControl.Tag : -1;
            }

            // Get back in line with the base class behavior (if there is any) - namely the firing of an event
            base.buttonStartTest_Click(sender, e);
        }

        /// <summary>
        /// Overrides the underlying Paint event to ensure the user control has the correct requisite
        /// number of injector buttons for the number of injectors supported.
        /// </summary>
        /// <param name="e">The paint event args sent from the framework</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Rows are built during paint from the current NumCylindersSupported. The
            // NumCylindersSupported setter calls Invalidate to bring this about.
            PopulateCylinderRows(NumCylindersSupported);
        }

        private void UpdateView()
        {
            // Rules for this guy

            // 1. Never allow input until it has been explicitly enabled
            QuitButtonEnabled = testAcceptingInput;
            // Start is possible only in Automatic mode with no run active. During a run, Quit
            // becomes Stop and the mode and cutout-time panels are locked, so neither can change
            // mid-run.
            StartButtonEnabled = testAcceptingInput && mode == CutoutMode.Automatic && !AutoCutoutRunning;
            QuitButtonText = AutoCutoutRunning ? "Stop" : "Quit";

            // Don't allow input form the cylinder panel if in automatic mode
            panelCylinders.Enabled = testAcceptingInput && mode == CutoutMode.Manual;

            // Progress bar is only visible in Automatic cutout mode
            progressBar2.Visible = mode == CutoutMode.Automatic;

            //Never allow input in the cutout panel if in Manual mode or if the Auto Cutout is running
            panelCutout.Enabled = testAcceptingInput && mode == CutoutMode.Automatic && !AutoCutoutRunning;

            // Never allow input to the mode panel when the Auto Cutout is running
            panelCutoutMode.Enabled = testAcceptingInput && !AutoCutoutRunning;

            // Only allowed to select in Automatic mode
            foreach (ProlinkListItem item in listDatapoints.Items)
            {
                item.Selectable = mode == CutoutMode.Automatic && !AutoCutoutRunning;
            }
        }

        private void listDatapoints_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Mimic behavior of GenericMonitorView, and set flag to inform whomever inherits from this user control
            if (listDatapoints.SelectedIndex == -1)
            {
                // -1 occurs when the list has no selection, for example right after SetDatapoints
                // clears the items.
                return;
            }

            UserSelectedDatapoint = listDatapoints.SelectedItem.Tag as Datapoint;
            UserSelectedDatapointChanged(listDatapoints, new EventArgs());
        }
        #endregion

        #region User Control Event Handlers

        private void btnParameters_Click(object sender, EventArgs e)
        {
            OnShowAssociatedParameters();
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            base.PrintText();
        }

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        void Info_Click(object sender, EventArgs e)
        {
            OnShowInfoText();
        }

        #region Windows Form Designer generated code

        /////
        ///// Required method for Designer support - do not modify
        ///// the contents of this method with the code editor.
        /////
        private void InitializeComponent()
        {
            this.panelCylinders = new GroupBox();
            this.lblMaximum = new ProlinkLabel();
            this.lblMinimum = new ProlinkLabel();
            this.lblAverage = new ProlinkLabel();
            this.lblInjector = new ProlinkLabel();
            this.panelCutoutMode = new GroupBox();
            this.rdBtnManual = new System.Windows.Forms.RadioButton();
            this.rdBtnAutomatic = new System.Windows.Forms.RadioButton();
            this.panelProgress = new GroupBox();
            this.lblProgress = new ProlinkLabel();
            this.progressBar2 = new System.Windows.Forms.ProgressBar();
            this.panelCutout = new GroupBox();
            this.txtCutoutTime = new ProlinkTextBox();
            this.prolinkLabel2 = new ProlinkLabel();
            this.lblCutoutTime = new ProlinkLabel();
            this.prolinkList1 = new ProlinkList();
            this.listDatapoints = new ProlinkList();
            this.colName = new ProlinkListColumnHeader();
            this.colValue = new ProlinkListColumnHeader();
            this.btnParameters = new ProlinkButton();
            this.btnPrint = new ProlinkButton();
            ((System.Windows.Forms.Control)(this.specialTestPanel1)).SuspendLayout();
            this.panelCylinders.SuspendLayout();
            this.panelCutoutMode.SuspendLayout();
            this.panelProgress.SuspendLayout();
            this.panelCutout.SuspendLayout();
            base.SuspendLayout();
            // 
            // Info
            // 
            this.Info.Click += new System.EventHandler(Info_Click);

            // 
            // buttonStartTest
            // 
            ((System.Windows.Forms.Control)(this.buttonStartTest)).Font = new System.Drawing.Font("Tahoma", 12F, FontStyle.Bold);
            ((System.Windows.Forms.Control)(this.buttonStartTest)).Tag = -1;
            // 
            // buttonQuitTest
            // 
            ((System.Windows.Forms.Control)(this.buttonQuitTest)).Font = new System.Drawing.Font("Tahoma", 12F, FontStyle.Bold);
            // 
            // specialTestPanel1
            // 
            ((System.Windows.Forms.Control)(this.specialTestPanel1)).Controls.Add(this.listDatapoints);
            ((System.Windows.Forms.Control)(this.specialTestPanel1)).Controls.Add(this.panelProgress);
            ((System.Windows.Forms.Control)(this.specialTestPanel1)).Controls.Add(this.panelCylinders);
            ((System.Windows.Forms.Control)(this.specialTestPanel1)).Controls.Add(this.panelCutout);
            ((System.Windows.Forms.Control)(this.specialTestPanel1)).Controls.Add(this.panelCutoutMode);
            ((System.Windows.Forms.Control)(this.specialTestPanel1)).Font = new System.Drawing.Font("Tahoma", 14F);
            // 
            // panelCylinders
            // 
            this.panelCylinders.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelCylinders.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.panelCylinders.Controls.Add(this.lblMaximum);
            this.panelCylinders.Controls.Add(this.lblMinimum);
            this.panelCylinders.Controls.Add(this.lblAverage);
            this.panelCylinders.Controls.Add(this.lblInjector);
            this.panelCylinders.Enabled = false;
            this.panelCylinders.Location = new System.Drawing.Point(4, 36);
            this.panelCylinders.Name = "panelCylinders";
            this.panelCylinders.Size = new System.Drawing.Size(526, 442);
            this.panelCylinders.TabIndex = 9;
            this.panelCylinders.Text = null;
            // 
            // lblMaximum
            // 
            this.lblMaximum.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblMaximum.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.lblMaximum.Location = new System.Drawing.Point(414, 12);
            this.lblMaximum.Name = "lblMaximum";
            this.lblMaximum.Size = new System.Drawing.Size(108, 28);
            this.lblMaximum.TabIndex = 3;
            this.lblMaximum.Text = "Maximum";
            this.lblMaximum.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleCenter;
            // 
            // lblMinimum
            // 
            this.lblMinimum.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblMinimum.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.lblMinimum.Location = new System.Drawing.Point(189, 12);
            this.lblMinimum.Name = "lblMinimum";
            this.lblMinimum.Size = new System.Drawing.Size(108, 28);
            this.lblMinimum.TabIndex = 2;
            this.lblMinimum.Text = "Minimum";
            this.lblMinimum.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleCenter;
            // 
            // lblAverage
            // 
            this.lblAverage.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblAverage.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.lblAverage.Location = new System.Drawing.Point(297, 12);
            this.lblAverage.Name = "lblAverage";
            this.lblAverage.Size = new System.Drawing.Size(117, 28);
            this.lblAverage.TabIndex = 1;
            this.lblAverage.Text = "Average";
            this.lblAverage.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleCenter;
            // 
            // lblInjector
            // 
            this.lblInjector.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblInjector.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.lblInjector.Location = new System.Drawing.Point(57, 12);
            this.lblInjector.Name = "lblInjector";
            this.lblInjector.Size = new System.Drawing.Size(132, 28);
            this.lblInjector.TabIndex = 0;
            this.lblInjector.Text = "Injector";
            this.lblInjector.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleCenter;
            // 
            // panelCutoutMode
            // 
            this.panelCutoutMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panelCutoutMode.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.panelCutoutMode.Controls.Add(this.rdBtnManual);
            this.panelCutoutMode.Controls.Add(this.rdBtnAutomatic);
            this.panelCutoutMode.Location = new System.Drawing.Point(536, 36);
            this.panelCutoutMode.Name = "panelCutoutMode";
            this.panelCutoutMode.Size = new System.Drawing.Size(261, 92);
            this.panelCutoutMode.TabIndex = 10;
            this.panelCutoutMode.Text = null;
            // 
            // rdBtnManual
            // 
            this.rdBtnManual.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.rdBtnManual.Location = new System.Drawing.Point(67, 55);
            this.rdBtnManual.Name = "rdBtnManual";
            this.rdBtnManual.Size = new System.Drawing.Size(191, 34);
            this.rdBtnManual.TabIndex = 1;
            this.rdBtnManual.Text = "Manual";
            this.rdBtnManual.CheckedChanged += new System.EventHandler(this.rdBtn_CheckedChanged);
            // 
            // rdBtnAutomatic
            // 
            this.rdBtnAutomatic.Checked = true;
            this.rdBtnAutomatic.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.rdBtnAutomatic.Location = new System.Drawing.Point(67, 12);
            this.rdBtnAutomatic.Name = "rdBtnAutomatic";
            this.rdBtnAutomatic.Size = new System.Drawing.Size(191, 37);
            this.rdBtnAutomatic.TabIndex = 0;
            this.rdBtnAutomatic.Text = "Automatic";
            this.rdBtnAutomatic.CheckedChanged += new System.EventHandler(this.rdBtn_CheckedChanged);
            // 
            // panelProgress
            // 
            this.panelProgress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.panelProgress.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.panelProgress.Controls.Add(this.lblProgress);
            this.panelProgress.Controls.Add(this.progressBar2);
            this.panelProgress.Location = new System.Drawing.Point(536, 400);
            this.panelProgress.Name = "panelProgress";
            this.panelProgress.Size = new System.Drawing.Size(261, 78);
            this.panelProgress.TabIndex = 8;
            this.panelProgress.Text = null;
            // 
            // lblProgress
            // 
            this.lblProgress.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblProgress.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.lblProgress.Location = new System.Drawing.Point(4, 9);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(253, 31);
            this.lblProgress.TabIndex = 1;
            this.lblProgress.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleCenter;
            // 
            // progressBar2
            // 
            this.progressBar2.Location = new System.Drawing.Point(4, 46);
            this.progressBar2.Name = "progressBar2";
            this.progressBar2.Size = new System.Drawing.Size(253, 27);
            // 
            // panelCutout
            // 
            this.panelCutout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panelCutout.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.panelCutout.Controls.Add(this.txtCutoutTime);
            this.panelCutout.Controls.Add(this.prolinkLabel2);
            this.panelCutout.Controls.Add(this.lblCutoutTime);
            this.panelCutout.Location = new System.Drawing.Point(536, 134);
            this.panelCutout.Name = "panelCutout";
            this.panelCutout.Size = new System.Drawing.Size(261, 88);
            this.panelCutout.TabIndex = 7;
            this.panelCutout.Text = null;
            // 
            // txtCutoutTime
            // 
            this.txtCutoutTime.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.txtCutoutTime.Location = new System.Drawing.Point(151, 17);
            this.txtCutoutTime.Name = "txtCutoutTime";
            this.txtCutoutTime.Size = new System.Drawing.Size(100, 28);
            this.txtCutoutTime.TabIndex = 2;
            this.txtCutoutTime.Text = "10";
            // 
            // prolinkLabel2
            // 
            this.prolinkLabel2.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.prolinkLabel2.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular);
            this.prolinkLabel2.Location = new System.Drawing.Point(22, 46);
            this.prolinkLabel2.Name = "prolinkLabel2";
            this.prolinkLabel2.Size = new System.Drawing.Size(226, 36);
            this.prolinkLabel2.TabIndex = 1;
            this.prolinkLabel2.Text = "(6 - 15 seconds)";
            this.prolinkLabel2.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.TopCenter;
            // 
            // lblCutoutTime
            // 
            this.lblCutoutTime.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblCutoutTime.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.lblCutoutTime.Location = new System.Drawing.Point(5, 12);
            this.lblCutoutTime.Name = "lblCutoutTime";
            this.lblCutoutTime.Size = new System.Drawing.Size(140, 36);
            this.lblCutoutTime.TabIndex = 0;
            this.lblCutoutTime.Text = "Cutout Time";
            this.lblCutoutTime.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleCenter;
            // 
            // prolinkList1
            // 
            this.prolinkList1.Location = new System.Drawing.Point(0, 0);
            this.prolinkList1.Name = "prolinkList1";
            this.prolinkList1.Size = new System.Drawing.Size(248, 145);
            this.prolinkList1.TabIndex = 0;
            this.prolinkList1.ValueMember = null;
            // 
            // listDatapoints
            // 
            this.listDatapoints.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listDatapoints.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listDatapoints.Columns.AddRange(new Dorvodor.Prolink.Controls.ProlinkListColumnHeader[] {
            this.colName,
            this.colValue});
            this.listDatapoints.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular);
            this.listDatapoints.HeaderFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.listDatapoints.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listDatapoints.HideSelection = false;
            this.listDatapoints.ItemHeight = 35;
            this.listDatapoints.Location = new System.Drawing.Point(536, 233);
            this.listDatapoints.Name = "listDatapoints";
            this.listDatapoints.Size = new System.Drawing.Size(261, 163);
            this.listDatapoints.TabIndex = 6;
            this.listDatapoints.ValueMember = null;
            this.listDatapoints.SelectedIndexChanged += new System.EventHandler(this.listDatapoints_SelectedIndexChanged);
            // 
            // colName
            // 
            this.colName.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular);
            this.colName.Text = "Name";
            this.colName.Width = 175;
            // 
            // colValue
            // 
            this.colValue.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular);
            this.colValue.Text = "Value";
            this.colValue.Width = 84;
            // 
            // btnParameters
            // 
            this.btnParameters.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnParameters.Location = new System.Drawing.Point(346, 506);
            this.btnParameters.Name = "btnParameters";
            this.btnParameters.Size = new System.Drawing.Size(135, 48);
            this.btnParameters.TabIndex = 3;
            this.btnParameters.Text = "Quick List";
            this.btnParameters.Click += new System.EventHandler(this.btnParameters_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPrint.Location = new System.Drawing.Point(487, 506);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(140, 48);
            this.btnPrint.TabIndex = 4;
            this.btnPrint.Text = "Print";
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // GenericInjectorCutoutView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.btnParameters);
            this.Name = "InjectorCutoutView";
            ((System.Windows.Forms.Control)(this.specialTestPanel1)).ResumeLayout(false);
            this.panelCylinders.ResumeLayout(false);
            this.panelCutoutMode.ResumeLayout(false);
            this.panelProgress.ResumeLayout(false);
            this.panelCutout.ResumeLayout(false);
            base.ResumeLayout(false);

        }
        #endregion

        private GroupBox panelCutout;
        private ProlinkLabel lblCutoutTime;
        private ProlinkLabel prolinkLabel2;
        private ProlinkTextBox txtCutoutTime;
        private GroupBox panelProgress;
        private System.Windows.Forms.ProgressBar progressBar2;
        private GroupBox panelCylinders;
        private GroupBox panelCutoutMode;
        private ProlinkLabel lblProgress;
        private ProlinkList prolinkList1;
        private ProlinkList listDatapoints;
        private ProlinkListColumnHeader colName;
        private ProlinkListColumnHeader colValue;
        private ProlinkButton btnParameters;
        private ProlinkButton btnPrint;
        private System.Windows.Forms.RadioButton rdBtnManual;
        private System.Windows.Forms.RadioButton rdBtnAutomatic;
        private ProlinkLabel lblAverage;
        private ProlinkLabel lblInjector;
        private ProlinkLabel lblMinimum;
        private ProlinkLabel lblMaximum;


        #endregion

        
    }
}
