/*
 * Builds a panel of input rows at runtime, one row per test argument: a combo box for enumerated
 * values, a numeric text box with a range label, or a fixed-length text box. It also keeps a list
 * of associated datapoints whose values update live. SetArguments hands the arguments to DrawRows,
 * which calls one row builder per type. Each builder places its controls and adds an ArgumentRow
 * holding closures over them to Rows. GetArguments, validity tracking and the start button all
 * read values through those closures, so Rows order is argument order. Edits recompute the cached
 * validity and raise ArgumentsModified, and scrolling the datapoint list raises unsubscribe and
 * subscribe events.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Dorvodor.IQ.Xvds;
using Dorvodor.Presenter.Plugin.Base.Model;
using Dorvodor.Presenter.Generic.Views;
using OpenNETCF.IoC;
using Dorvodor.Prolink.Controls;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.TouchControls;
    
namespace Dorvodor.Prolink.Generic.Views {
    public partial class GenericVariableArgumentListView : Dorvodor.Ultra.Plugin.Base.Views.GenericView, IVariableArgumentListView
    {
        #region Private Data Members

        /// <summary>
        /// One font is used both to measure and to draw row text, so the measured widths match the
        /// drawn controls.
        /// </summary>
        private readonly Font ComponentFont = new Font("Arial", 14, FontStyle.Regular);
        /// <summary>
        /// Cached result of validating every row, returned by ArgumentsPopulated. It is true when
        /// Rows is empty, because All over an empty sequence is true.
        /// </summary>
        private bool argsPopulated;
        /// <summary>
        /// One entry per rendered argument in display order. SetArguments clears it, and the row
        /// builders append to it.
        /// </summary>
        private List<ArgumentRow> Rows = new List<ArgumentRow>();

        /// <summary>
        /// Ties an argument to its input control through closures, so callers can read and validate
        /// a value without knowing the control type.
        /// </summary>
        private class ArgumentRow
        {
            /// <summary>
            /// Returns the value as sent to listeners. Enumerated rows give the selected index as
            /// text, not the item text.
            /// </summary>
            public System.Func<string> GetArgument;
            public System.Func<bool> ValidateArgument;
            public TestArgument ArgumentItem;
            public Control ArgumentControl;
        }

        #endregion Private Data Members

        #region Public Events
        public event System.EventHandler ArgumentsModified;
        public event System.EventHandler ListBoxSelectedItemChanged;

        public event System.EventHandler StartTestButtonClicked;

        public event EventHandler SubscribeAssociatedDataPoints;
        public event EventHandler UnsubscribeAssociatedDatapoints;

        #endregion Public Event

        /// <summary>
        /// Write-only. It enables or disables the panel that holds every argument control, so all
        /// inputs lock together.
        /// </summary>
        public bool ArgumentsEditable 
        {
            set 
            {
                this.prolinkPanel1.Enabled = value;
            }
        }

        public GenericVariableArgumentListView()
        {
            InitializeComponent();
            this.Info.Visible = true;

            // Rows is still empty here, so this always sets argsPopulated to true.
            argsPopulated = Rows.All((row) => row.ValidateArgument());
        }

        #region Private Methods

        private IEnumerable<Control> CreateEnumeratedArgumentRow(EnumeratedTestArgument arg, int midpointY) 
        {
            // Create label
            int top = (int)(midpointY - (RowHeight*0.5));
            // A 1x1 bitmap only supplies a Graphics for MeasureString; nothing is drawn on it.
            Bitmap temp = new Bitmap(1, 1);
            Graphics g = Graphics.FromImage(temp);
            var size = g.MeasureString(arg.Description, ComponentFont);
            // The label is sized to its text plus 10 pixels. It is first placed at x=3 and moved
            // when the row is centred below.
            var label = new ProlinkLabel 
            {
                Size = new Size((int)size.Width + 10, RowHeight),
                Location = new Point(3, top),
                Text = arg.Description,
                TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleRight,
                Font = ComponentFont,
            };

            // Create combo box
size=new SizeF(1,1);
            // Finds the widest enumeration text. The 1x1 start means an empty list gives a combo
            // 41 pixels wide.
            foreach (string item in arg.Enumerations) 
            {
                var itemSize = g.MeasureString(item, ComponentFont);
                if (itemSize.Width > size.Width)
                {
                    size = itemSize;
                }
            }
            // Spaces are removed from the description to form the name GetControlValueByName
            // searches for, e.g. "Max Speed" gives "comboBoxMaxSpeed".
            var cmbEnumName = "comboBox" + arg.Description.Replace(" ", "");
            var cmbEnums = new ProlinkComboBox
                { Size = new Size((int)(size.Width + 40), RowHeight), Location = new Point(3 + label.Size.Width + 3, top), Font = ComponentFont, Name = cmbEnumName };
            foreach (string item in arg.Enumerations)
            {
                var currentItem = new ProlinkListItem(item);
                cmbEnums.Items.Add(currentItem);
            }
            // The first item is selected before the handler is attached, so no change event fires
            // here. DrawRows raises it once all rows are built.
            cmbEnums.SelectedIndex = 0; // Auto Select the first item
            cmbEnums.SelectedIndexChanged += new EventHandler(this.OnListBoxSelectedItemChanged);

            int spacing = 3;
            int panelWidth = this.prolinkPanel1.Width;
            int totalWidth = label.Width + cmbEnums.Width + (2 * spacing);

            // Centres label plus combo in the panel. Example: panel 794, label 100, combo 140
            // gives total 246, xStart 274, combo at 377.
            int xStart = (panelWidth - totalWidth) / 2;
            label.Location = new Point(xStart, label.Location.Y);
            cmbEnums.Location = new Point(xStart + spacing + label.Width, cmbEnums.Location.Y);

            // Valid whenever something is selected, so the auto-selection makes a new enumerated
            // row valid at once.
            Rows.Add(
                new ArgumentRow
                {
                    GetArgument = () => cmbEnums.SelectedIndex.ToString(),
                    ValidateArgument = () => cmbEnums.SelectedIndex != -1,
                    ArgumentItem = arg,
                    ArgumentControl = cmbEnums
                });
            return new Control[] { label, cmbEnums };
        }

        private IEnumerable<Control> CreateNumericArgumentRow(NumericTestArgument arg, int midpointY)
        {
            // Create label
            int top = (int)(midpointY - (RowHeight * 0.5));
            Bitmap temp = new Bitmap(1, 1);
            Graphics g = Graphics.FromImage(temp);
            var size = g.MeasureString(arg.Description, ComponentFont);
            var label = new ProlinkLabel
            {
                Size = new Size((int)size.Width + 10, RowHeight),
                Location = new Point(3, top),
                Text = arg.Description,
                TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleRight,
                Font = ComponentFont,
            };
            
            // Create text box

            if (!string.IsNullOrEmpty(arg.Maximum)) 
            {
                // The box is as wide as the Maximum text plus 30, so the largest allowed value
                // fits. Without a Maximum it uses 50 plus 30.
                size = g.MeasureString(arg.Maximum, ComponentFont);
            }
            else
            {
                size = new SizeF(50.0f, 1);
            }
            var txtNumbersName = "textBox" + arg.Description.Replace(" ", "");
            // Text is set to the default before TextChanged is hooked, so building the row does
            // not raise ArgumentsModified.
            var txtNumber = new ProlinkTextBox
                { Size = new Size((int)(size.Width + 30), RowHeight), 
                    Location = new Point(label.Location.X + label.Size.Width + 3 + 10, top),
                    Font = ComponentFont, InputType = InputType.Numeric, Text = arg.Default, Name = txtNumbersName };
            txtNumber.TextChanged += new EventHandler(this.OnArgumentModified);

            // Create unit label
            var unitString = string.Empty;
            // Shows units alone when there are no bounds, otherwise "min - max units", e.g. "0 -
            // 10 V".
            if (string.IsNullOrEmpty(arg.Minimum) && string.IsNullOrEmpty(arg.Maximum))
            {
                unitString = arg.Units;
            }
            else
            {
                unitString = arg.Minimum + " - " + arg.Maximum + " " + arg.Units;
            }
            size = g.MeasureString(unitString, ComponentFont);
            var unitLabel = new ProlinkLabel { Size = new Size((int)(size.Width+10), RowHeight), Text = unitString,  TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleLeft, Font = ComponentFont,
                Location = new Point(txtNumber.Location.X + txtNumber.Size.Width + 3, top) };

            // Center the items on the panel
            int spacing = 3;
            int panelWidth = this.prolinkPanel1.Width;
            int totalWidth = label.Width + txtNumber.Width + unitLabel.Width + (2 * spacing);

            // Same centring as the enumerated row, across three controls with a 3-pixel gap
            // between each.
            int xStart = (panelWidth - totalWidth) / 2;
            label.Location = new Point(xStart, label.Location.Y);
            txtNumber.Location = new Point(xStart + spacing + label.Width, txtNumber.Location.Y);
            unitLabel.Location = new Point(xStart + 2*spacing + label.Width + txtNumber.Width, unitLabel.Location.Y);

            Rows.Add(
                new ArgumentRow 
                {
                    GetArgument = () => txtNumber.Text,
                    ValidateArgument = () => 
                        { 
                            double val;
                            double maxValue;
                            double minValue;

                            // With neither bound set, any parsable number is valid. If only one
                            // bound is set, the other fails to parse and the value is invalid.
                            if (string.IsNullOrEmpty(arg.Maximum) && string.IsNullOrEmpty(arg.Minimum))
                            {
                                return ParseHelper.TryParse(txtNumber.Text, out val);
                            }

                            if (!ParseHelper.TryParse(arg.Maximum, out maxValue)||    
                                !ParseHelper.TryParse(arg.Minimum, out minValue)||
                                !ParseHelper.TryParse(txtNumber.Text, out val)) 
                            {
                                return false;
                            }
                            // Bounds are inclusive. With Minimum "0" and Maximum "10", "10" passes
                            // and "12" fails.
                            return val >= minValue && val <= maxValue;
                        },
                    ArgumentItem = arg,
                    ArgumentControl = txtNumber
                });
            return new Control[] { label, txtNumber, unitLabel };
         }

        private IEnumerable<Control> CreateStringArgumentRow(StringTestArgument arg, int midpointY)
        {
            int top = (int)(midpointY - (RowHeight * 0.5));
            Bitmap temp = new Bitmap(1, 1);
            Graphics g = Graphics.FromImage(temp);
            var size = g.MeasureString(arg.Description, ComponentFont);
            var label = new ProlinkLabel
            {
                Size = new Size((int)size.Width + 10, RowHeight),
                Location = new Point(3, top),
                Text = arg.Description,
                TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleRight,
                Font = ComponentFont,
            };

            // The text box is sized from the description, not from the allowed length.
            size = g.MeasureString(arg.Description, ComponentFont);
            var txtNumbersName = "textBox" + arg.Description.Replace(" ", "");
            var txtNumber = new ProlinkTextBox
            {
                Size = new Size((int)(size.Width + 30), RowHeight),
                Location = new Point(label.Location.X + label.Size.Width + 3, top),
                Font = ComponentFont,
                MaxLength = arg.Length,
                Name = txtNumbersName
            };
            txtNumber.TextChanged += new EventHandler(this.OnArgumentModified);

            // Create unit label
            size = g.MeasureString("Length: " + arg.Length, ComponentFont);
            var unitLabel = new ProlinkLabel { Size = new Size((int)(size.Width + 10), RowHeight), 
                Text = "Length: " + arg.Length,
                TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleLeft, Font = new Font("Tahoma", 12, FontStyle.Regular),
                Location = new Point(txtNumber.Location.X + txtNumber.Size.Width + 3, top) }; 

            // Center the items on the panel
            int spacing = 3;
            int panelWidth = this.prolinkPanel1.Width;
            int totalWidth = label.Width + txtNumber.Width + unitLabel.Width + (2 * spacing);

            int xStart = (panelWidth - totalWidth) / 2;
            label.Location = new Point(xStart, label.Location.Y);
            txtNumber.Location = new Point(xStart + spacing + label.Width, txtNumber.Location.Y);
            unitLabel.Location = new Point(xStart + 2 * spacing + label.Width + txtNumber.Width, unitLabel.Location.Y);

            Rows.Add(
                new ArgumentRow {
                    GetArgument = () => txtNumber.Text,
                    ValidateArgument = () => txtNumber.Text.Length == arg.Length,
                    ArgumentItem = arg,
                    ArgumentControl = txtNumber
                });
            return new Control[] { label, txtNumber, unitLabel };
        }

        /// <summary>
        /// The change handlers, SetArguments and DrawRows recompute this value.
        /// </summary>
        public bool ArgumentsPopulated() 
        {
            return argsPopulated;
        }

        /// <summary>
        /// Compares each control's trimmed, lower-cased name with controlName as given, so the
        /// caller must pass lower case, e.g. "textboxmaxspeed". If several controls match, the last
        /// one wins; with no match it returns an empty string.
        /// </summary>
        public string GetControlValueByName(string controlName)
        {
            string returnValue=string.Empty;
            foreach (Control objectInPanel in this.prolinkPanel1.Controls)
            {
                if (objectInPanel != null && !string.IsNullOrEmpty(objectInPanel.Name))
                {
                    if(objectInPanel.Name.Trim().ToLower().Equals(controlName))
                    {
                        returnValue = objectInPanel.Text;
                    }
                }
            }
            return returnValue;
        }

        public string GetEnumControlSelectedText() 
        {
            // Only the exact type EnumeratedTestArgument matches, and the text of the first such
            // row's selection is returned.
            var controls = Rows.Where(row => row.ArgumentItem.GetType() == typeof(EnumeratedTestArgument));
            foreach (var item in controls)
            {
                ProlinkComboBox cmb = item.ArgumentControl as ProlinkComboBox;
                if (cmb != null)
                {
                    return cmb.SelectedItem.Text;
                }
            }
            return string.Empty;
        }
        public string ProgressLabel
        {
            get { return this.labelStatusText.Text; }
            set { this.labelStatusText.Text = value; }
        }

        /// <summary>
        /// startY is the vertical midpoint of the first row and deltaY the distance between
        /// midpoints. Each builder turns a midpoint into a top edge by subtracting half of
        /// RowHeight.
        /// </summary>
        private void DrawRows(double startY, double deltaY, IEnumerable<TestArgument> Arguments) 
        {
            double yPos = startY;
            List<Control> result = new List<Control>();
            foreach (TestArgument arg in Arguments)
            {
                // Types are compared exactly, so a subclass of these argument types gets no row,
                // yet still advances yPos and leaves a gap.
                if (arg.GetType() == typeof(EnumeratedTestArgument))
                {
                    result.AddRange( CreateEnumeratedArgumentRow((EnumeratedTestArgument)arg, (int)yPos ));
                }
                else if (arg.GetType() == typeof(NumericTestArgument))
                {
                    result.AddRange(CreateNumericArgumentRow((NumericTestArgument)arg, (int)yPos ));
                }
                else if (arg.GetType() == typeof(StringTestArgument))
                {
                    result.AddRange(CreateStringArgumentRow((StringTestArgument)arg, (int)yPos));
                }
                yPos += deltaY;
            }
            // Old controls are removed only after every new row is built, then all new controls
            // are added together.
            this.prolinkPanel1.Controls.Clear();
            foreach (Control ctrl in result)
            {
                this.prolinkPanel1.Controls.Add(ctrl);
            }
            // Validity is computed after all rows exist. The combo events below then announce each
            // initial selection, which also raises ArgumentsModified.
            argsPopulated = Rows.All((row) => row.ValidateArgument());
            foreach (Control ctrl in result.Where(cc => cc != null && cc.GetType() == typeof(ProlinkComboBox)))
            {
                OnListBoxSelectedItemChanged(ctrl, EventArgs.Empty);
            }
        }

        #endregion Private Methods

        #region Public Methods

        public List<string> GetArguments() 
        {
            // Order follows Rows, which is the order of the arguments passed to SetArguments.
            return Rows.Select(row => row.GetArgument()).ToList();
        }

        public void SetArguments(List<TestArgument> Arguments) 
        {
            // Rows is cleared first, so argsPopulated becomes true until DrawRows recomputes it.
            Rows.Clear();
            argsPopulated = Rows.All((row) => row.ValidateArgument());
            int count = Arguments.Count;
            // With no arguments, the status label takes the panel's place with a 161-pixel height,
            // the ticker overlays it, and the parameter list moves up to y 200 and grows to 281
            // pixels.
            if (!Arguments.Any())
            {
                this.labelStatusText.BorderStyle = BorderStyle.None;
                this.labelStatusText.Location = this.prolinkPanel1.Location;
                this.labelStatusText.Size = new Size(794, 161);
                this.lstStatusTicker.Location = this.labelStatusText.Location;
                this.lstStatusTicker.Size = this.labelStatusText.Size;

                this.AssociatedParameters.Location = new Point(3, 200);
                this.AssociatedParameters.Size = new Size(794, 281);
                return;
            }

            // Fewer than five rows are spread evenly. With the designer's 214-pixel panel and 3
            // arguments the gap is 214/4 = 53.5, giving midpoints 53, 107 and 160 after the int
            // cast.
            if (count < 5)
            {
                double spaceBetweenRows = this.prolinkPanel1.Size.Height / (count + 1.0);
                DrawRows(spaceBetweenRows, spaceBetweenRows, Arguments);
            }
            else
            {
                // Five or more rows use fixed spacing: midpoints 13, 46, 79 and so on, 33 pixels
                // apart for 27-pixel rows.
                DrawRows(13, 33, Arguments);
            }
        }

        public void ShowParameters(IList<Datapoint> datapoints)
        {
            this.AssociatedParameters.BeginUpdate();
            // Items are added to those already in the list and are not cleared first. Duplicates
            // in this call are dropped by Distinct.
            foreach (var dp in datapoints.Distinct())
            {
                // The Tag keeps the Datapoint so that GetDatapointsToSubscribe and UpdateDatapoint
                // can map list rows back to datapoints.
                var item = new ProlinkListItem(dp.LongDescription)
                {
                    ShowSeparator = true,
                    Tag = dp
                };

                var subItem = new ProlinkListSubItem
                {
                    Text = dp.ValueWithUnit
                };

                item.SubItems.Add(subItem);
                this.AssociatedParameters.Items.Add(item);
            }

            this.AssociatedParameters.EndUpdate();
        }
        // Return the list of Datapoints currently being displayed in the AssociatedParameters list
        public IList<Datapoint> GetDatapointsToSubscribe()
        {
            IList<Datapoint> DPs = new List<Datapoint>();
            int count = this.AssociatedParameters.Items.Count;
            for (int i = 0; i < count; ++i )
            {
                // Casts with as, so an item whose Tag is not a Datapoint adds null.
                DPs.Add((this.AssociatedParameters.Items[i]).Tag as Datapoint);
            }
            return DPs;
        }

        public void UpdateDatapoint(Datapoint datapoint)
        {
            // Matches rows by datapoint Id, not by reference, so a fresh Datapoint object with the
            // same Id still updates its row.
            var item = this.AssociatedParameters.Items.FirstOrDefault(it => ((Datapoint)it.Tag).Id == datapoint.Id);

            if (item != null)
            {
                // Only the value text changes; the description and Tag stay as ShowParameters set
                // them.
                item.BaseSubItems[1].Text = datapoint.ValueWithUnit;
            }
        }
        #endregion Public Methods

        #region Event Handlers

        /// <summary>
        /// Same range rule as the numeric row's ValidateArgument: inclusive bounds, and both bounds
        /// must parse once either is set.
        /// </summary>
        private bool ValidateNumericTestArgument(string value, string minimum, string maximum)
        {
            double val;
            double maxValue;
            double minValue;

            if (string.IsNullOrEmpty(maximum) && string.IsNullOrEmpty(minimum))
            {
                return ParseHelper.TryParse(value, out val);
            }

            if (!ParseHelper.TryParse(maximum, out maxValue) ||
                !ParseHelper.TryParse(minimum, out minValue) ||
                !ParseHelper.TryParse(value, out val))
            {
                return false;
            }
            return val >= minValue && val <= maxValue;
        }
    
        private void OnArgumentModified(object sender, EventArgs e)
        {
            argsPopulated = Rows.All((row) => row.ValidateArgument());

            if (this.ArgumentsModified != null)
            {
                this.ArgumentsModified(sender, e);
            }
            // Any edit clears a status message left from an earlier run.
            if (!string.IsNullOrEmpty(this.ProgressLabel))
            {
                this.ProgressLabel = string.Empty;
            }
        }

        /// <summary>
        /// Fires for user selection changes and for DrawRows' initial call on each combo. It first
        /// reports a general modification.
        /// </summary>
        private void OnListBoxSelectedItemChanged(object sender, EventArgs e)
        {
            argsPopulated = Rows.All((row) => row.ValidateArgument());
            if (this.ArgumentsModified != null)
            {
                this.ArgumentsModified(sender, e);
            }
            if (sender != null)
            {
                ProlinkComboBox cmb = sender as ProlinkComboBox;
                if (cmb != null)
                {
                    int index = cmb.SelectedIndex;
                    if (index >= 0)
                    {
                        // The payload is "index=text", e.g. selecting index 2 whose item reads
                        // "High" sends "2=High". A cleared selection (-1) sends nothing.
                        string returnValue = string.Format("{0}={1}"
                            , index
                            , cmb.Items[index].Text);
                        if (this.ListBoxSelectedItemChanged != null)
                        {
                            this.ListBoxSelectedItemChanged(sender, new GenericEventArgs<string>(returnValue));

                        }
                    }
                }
            }
        }

        protected override void buttonStartTest_Click(object sender, EventArgs e)
        {
            // Range checks run only when the button reads "Start"; otherwise the click is passed
            // on unchecked.
            if (this.buttonStartTest.Text == "Start")
            {
                #region NumericTestArgument Bounds Check

                // Only numeric text box rows are checked. The first out-of-range value shows a
                // message and stops the click, so StartTestButtonClicked is not raised.
                foreach (var item in Rows.Where(rr => rr != null && rr.ArgumentControl.GetType() == typeof(ProlinkTextBox)
                    && rr.ArgumentItem is NumericTestArgument))
                {
                    if (!ValidateNumericTestArgument(item.ArgumentControl.Text
                        , ((NumericTestArgument)item.ArgumentItem).Minimum
                        , ((NumericTestArgument)item.ArgumentItem).Maximum))
                    {
                        string message = "Error: Value entered for " + item.ArgumentItem.Description + " is out of range.";
                        base.ShowMessage(message);
                        return;
                    }
                }

                #endregion NumericTestArgument Bounds Check
            }

            if (this.StartTestButtonClicked != null)
            {
                // Sends the same list GetArguments would return, one string per row in argument
                // order.
                this.StartTestButtonClicked(this, new GenericEventArgs<List<string>>(Rows.Select(row => row.GetArgument()).ToList()));
            }
        }

        private void AssociatedParameters_VerticalScrollEnded(object sender, EventArgs e)
        {
            // Scrolling brackets the subscription: datapoints are unsubscribed when scrolling
            // starts and subscribed again when it ends.
            SubscribeAssociatedDataPoints(this, e);
        }

        private void AssociatedParameters_VerticalScrollStarted(object sender, EventArgs e)
        {
            UnsubscribeAssociatedDatapoints(this, e);
        }

        private void Info_Click(object sender, EventArgs e)
        {
            // Wired to the Info control's Click event in InitializeComponent.
            this.OnShowInfoText();
        }
        #endregion Event Handlers
    }
}
