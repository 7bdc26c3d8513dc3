/*
 * A password-change screen with two masked text boxes, a hidden list of datapoints and their
 * values, and Show/Disable Password buttons. The overridden start handler checks that both boxes
 * are filled, the same length and equal ignoring case. It then raises StartTestButtonClicked with
 * the new password. A key filter set through SetAllowableKeys limits what can be typed, and
 * SetCharacterLimit caps both boxes. ShowParameters fills the list and UpdateDatapointValue
 * refreshes its rows by Id. Scrolling raises unsubscribe and subscribe events around the scroll,
 * so a listener can fetch the visible rows from GetDatapointsToSubscribe.
 */
using System;
using System.ComponentModel;
using Dorvodor.CE.Drawing;
using Dorvodor.IQ.TouchControls;
using Dorvodor.IQ.Xvds;
using Dorvodor.Prolink.Controls;
using Dorvodor.Presenter.Generic.Views;
using Dorvodor.Presenter.Plugin.Base.Model;
using Dorvodor.Presenter.Plugin.Base.Views;
using Dorvodor.IQ.PluginSupport;
using Dorvodor.Prolink.Infrastructure;
using Dorvodor.Ultra.Plugin.Base.Views;
using System.Collections.Generic;
using System.Linq;
using OpenNETCF.IoC.UI;
using System.Windows.Forms;

namespace Dorvodor.Prolink.Generic.Views
{
    public class GenericPasswordCalibrationView : GenericView, IGenericPasswordCalibrationView, ISmartPart
    {
        private IContainer components = null;
        private ProlinkLabel labelNewPasswordHeaader;
        private ProlinkLabel labelConfirmNewPasswordHeader;
        private ProlinkTextBox textBoxNewPassword;
        private ProlinkTextBox textBoxConfirmNewPassword;
        private ProlinkList AssociatedParameters;
        private ProlinkListColumnHeader prolinkListColumnHeader1;
        private ProlinkListColumnHeader prolinkListColumnHeader2;
        private ProlinkButton btnShowPassword;
        private ProlinkButton btnDisablePassword;
        /// <summary>
        /// Set by SetCharacterLimit along with both text boxes' MaxLength.
        /// </summary>
        private int maxCharacterLimit;
        /// <summary>
        /// Read by textBox_KeyPress on every keystroke; changed only through SetAllowableKeys.
        /// </summary>
        private KeyPressType allowableKeys;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires the click, key-press and scroll handlers. Each
        /// SetChildIndex(..., 0) moves a control to the front, so the last control listed ends up
        /// frontmost.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnShowPassword = new ProlinkButton();
            this.AssociatedParameters = new ProlinkList();
            this.prolinkListColumnHeader1 = new ProlinkListColumnHeader();
            this.prolinkListColumnHeader2 = new ProlinkListColumnHeader();
            this.textBoxNewPassword = new ProlinkTextBox();
            this.labelNewPasswordHeaader = new ProlinkLabel();
            this.labelConfirmNewPasswordHeader = new ProlinkLabel();
            this.textBoxConfirmNewPassword = new ProlinkTextBox();
            this.btnDisablePassword = new ProlinkButton();
            this.specialTestPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonStartTest
            // 
            this.buttonStartTest.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.buttonStartTest.Text = "Update";
            // 
            // buttonQuitTest
            // 
            this.buttonQuitTest.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            // 
            // specialTestPanel1
            // 
            this.specialTestPanel1.Controls.Add(this.textBoxConfirmNewPassword);
            this.specialTestPanel1.Controls.Add(this.labelConfirmNewPasswordHeader);
            this.specialTestPanel1.Controls.Add(this.AssociatedParameters);
            this.specialTestPanel1.Controls.Add(this.labelNewPasswordHeaader);
            this.specialTestPanel1.Controls.Add(this.textBoxNewPassword);
            this.specialTestPanel1.Font = new System.Drawing.Font("Tahoma", 14F);
            this.specialTestPanel1.Size = new System.Drawing.Size(800, 500);
            this.specialTestPanel1.Controls.SetChildIndex(this.textBoxNewPassword, 0);
            this.specialTestPanel1.Controls.SetChildIndex(this.labelNewPasswordHeaader, 0);
            this.specialTestPanel1.Controls.SetChildIndex(this.AssociatedParameters, 0);
            this.specialTestPanel1.Controls.SetChildIndex(this.labelConfirmNewPasswordHeader, 0);
            this.specialTestPanel1.Controls.SetChildIndex(this.textBoxConfirmNewPassword, 0);
            this.specialTestPanel1.Controls.SetChildIndex(this.Info, 0);
            // 
            // btnShowPassword
            // 
            this.btnShowPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnShowPassword.Location = new System.Drawing.Point(229, 506);
            this.btnShowPassword.Name = "btnShowPassword";
            this.btnShowPassword.Size = new System.Drawing.Size(140, 48);
            this.btnShowPassword.TabIndex = 3;
            this.btnShowPassword.Text = "Show Password";
            this.btnShowPassword.Click += new System.EventHandler(this.btnShowPassword_Click);
            // 
            // AssociatedParameters
            // 
            this.AssociatedParameters.BackColor = System.Drawing.Color.Cornsilk;
            this.AssociatedParameters.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.AssociatedParameters.ColumnHeight = 30;
            this.AssociatedParameters.Columns.AddRange(new Dorvodor.Prolink.Controls.ProlinkListColumnHeader[] {
            this.prolinkListColumnHeader1,
            this.prolinkListColumnHeader2});
            this.AssociatedParameters.HeaderFont = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.AssociatedParameters.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.AssociatedParameters.Location = new System.Drawing.Point(3, 164);
            this.AssociatedParameters.Name = "AssociatedParameters";
            this.AssociatedParameters.Size = new System.Drawing.Size(794, 331);
            this.AssociatedParameters.TabIndex = 7;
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
            // textBoxNewPassword
            // 
            this.textBoxNewPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxNewPassword.Location = new System.Drawing.Point(327, 53);
            this.textBoxNewPassword.MaxLength = 30;
            this.textBoxNewPassword.Name = "textBoxNewPassword";
            this.textBoxNewPassword.PasswordChar = '*';
            this.textBoxNewPassword.Size = new System.Drawing.Size(278, 23);
            this.textBoxNewPassword.TabIndex = 1;
            this.textBoxNewPassword.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
            // 
            // labelNewPasswordHeaader
            // 
            this.labelNewPasswordHeaader.Location = new System.Drawing.Point(187, 53);
            this.labelNewPasswordHeaader.Name = "labelNewPasswordHeaader";
            this.labelNewPasswordHeaader.Size = new System.Drawing.Size(134, 26);
            this.labelNewPasswordHeaader.TabIndex = 6;
            this.labelNewPasswordHeaader.Text = "New Password:";
            this.labelNewPasswordHeaader.TextAlign = ContentAlignmentEx.MiddleRight;
            // 
            // labelConfirmNewPasswordHeader
            // 
            this.labelConfirmNewPasswordHeader.Location = new System.Drawing.Point(144, 104);
            this.labelConfirmNewPasswordHeader.Name = "labelConfirmNewPasswordHeader";
            this.labelConfirmNewPasswordHeader.Size = new System.Drawing.Size(177, 26);
            this.labelConfirmNewPasswordHeader.TabIndex = 5;
            this.labelConfirmNewPasswordHeader.Text = "Confirm New Password:";
            this.labelConfirmNewPasswordHeader.TextAlign = ContentAlignmentEx.MiddleRight;
            // 
            // textBoxConfirmNewPassword
            // 
            this.textBoxConfirmNewPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxConfirmNewPassword.Location = new System.Drawing.Point(327, 104);
            this.textBoxConfirmNewPassword.MaxLength = 30;
            this.textBoxConfirmNewPassword.Name = "textBoxConfirmNewPassword";
            this.textBoxConfirmNewPassword.PasswordChar = '*';
            this.textBoxConfirmNewPassword.Size = new System.Drawing.Size(278, 23);
            this.textBoxConfirmNewPassword.TabIndex = 4;
            this.textBoxConfirmNewPassword.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
            // 
            // btnDisablePassword
            // 
            this.btnDisablePassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDisablePassword.Location = new System.Drawing.Point(447, 506);
            this.btnDisablePassword.Name = "btnDisablePassword";
            this.btnDisablePassword.Size = new System.Drawing.Size(140, 48);
            this.btnDisablePassword.TabIndex = 4;
            this.btnDisablePassword.Text = "Disable Password";
            this.btnDisablePassword.Click += new System.EventHandler(this.btnDisablePassword_Click);
            // 
            // GenericPasswordCalibrationView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.btnShowPassword);
            this.Controls.Add(this.btnDisablePassword);
            this.InfoButtonVisible = true;
            this.Name = "GenericPasswordCalibrationView";
            this.StartButtonText = "Update";
            this.Controls.SetChildIndex(this.btnDisablePassword, 0);
            this.Controls.SetChildIndex(this.btnShowPassword, 0);
            this.Controls.SetChildIndex(this.buttonStartTest, 0);
            this.Controls.SetChildIndex(this.buttonQuitTest, 0);
            this.Controls.SetChildIndex(this.specialTestPanel1, 0);
            this.specialTestPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #region Constructors
        public GenericPasswordCalibrationView()
        {
            InitializeComponent();
        }

        #endregion

        /// <summary>
        /// Nothing is raised when validation fails, because ValidatePassword has already shown the
        /// reason.
        /// </summary>
        protected override void buttonStartTest_Click(object sender, System.EventArgs e)
        {
            if (!ValidatePassword())
                return;

            // The args carry a single entry, the new-password text; the confirmation text is not
            // passed on.
            var args = new MultiTestEventArgs();
            args.Add(textBoxNewPassword.Text);
            if (StartTestButtonClickedEvent != null)
                StartTestButtonClickedEvent(sender, args);
        }

        /// <summary>
        /// Checks run in this order and stop at the first failure, each showing its own message.
        /// </summary>
        private bool ValidatePassword()
        {
            if (textBoxNewPassword.Text.Length == 0 || textBoxConfirmNewPassword.Text.Length == 0)
            {
                ShowMessage("Passwords should have a value.");
                return false;
            }
            // Unequal lengths fail here before any text is compared, e.g. "ab" against "abc".
            if (textBoxNewPassword.Text.Length != textBoxConfirmNewPassword.Text.Length)
            {
                ShowMessage("Passwords length doesn't match.");
                return false;
            }
            // The comparison ignores case, so "abc" and "ABC" pass and the new box's text is the
            // one sent.
            if (textBoxNewPassword.Text.ToUpper() != textBoxConfirmNewPassword.Text.ToUpper())
            {
                ShowMessage("Passwords do not match.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Private backing event; the public add/remove accessors below forward to it, and only
        /// this class raises it.
        /// </summary>
        private event EventHandler DisablePasswordEvent;
        public event EventHandler DisablePassword
        {
            add { DisablePasswordEvent += value; }
            remove { DisablePasswordEvent -= value; }
        }

        private event EventHandler SubscribeAssociatedDataPointsEvent;
        public event EventHandler SubscribeAssociatedDataPoints
        {
            add { SubscribeAssociatedDataPointsEvent += value; }
            remove { SubscribeAssociatedDataPointsEvent -= value; }
        }

        private event EventHandler UnsubscribeAssociatedDatapointsEvent;
        public event EventHandler UnsubscribeAssociatedDatapoints
        {
            add { UnsubscribeAssociatedDatapointsEvent += value; }
            remove { UnsubscribeAssociatedDatapointsEvent -= value; }
        }

        private event EventHandler StartTestButtonClickedEvent;
        public event EventHandler StartTestButtonClicked
        {
            add { StartTestButtonClickedEvent += value; }
            remove { StartTestButtonClickedEvent -= value; }
        }

        private void btnShowPassword_Click(object sender, System.EventArgs e)
        {
            // The state is read from the new-password box only; both boxes are always set
            // together, so they stay in step. '\0' shows plain text.
            if (textBoxNewPassword.PasswordChar == '*')
            {
                btnShowPassword.Text = "Hide Password";
                textBoxNewPassword.PasswordChar = '\0';
                textBoxConfirmNewPassword.PasswordChar = '\0';
            }
            else
            {
                btnShowPassword.Text = "Show Password";
                textBoxNewPassword.PasswordChar = '*';
                textBoxConfirmNewPassword.PasswordChar = '*';
            }
        }

        private void btnDisablePassword_Click(object sender, System.EventArgs e)
        {
            // The event is raised only when both boxes are empty; otherwise the click does nothing
            // and shows no message.
            if (textBoxNewPassword.Text.Length == 0 && textBoxConfirmNewPassword.Text.Length == 0)
            {
                if (DisablePasswordEvent != null)
                {
                    DisablePasswordEvent(sender, e);
                }
            }
        }

        private void textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            char KeyChar = e.KeyChar;
            // Backspace always gets through so typed text can be corrected in every mode.
            if (KeyChar != '\b')
            {
                // Setting Handled drops the key. In Number mode 'a' is dropped, and in Alpha mode
                // '5' is dropped. In any mode but AllCharacters, punctuation such as '#' is
                // dropped; AllCharacters accepts everything.
                if ((!Char.IsNumber(e.KeyChar) && allowableKeys == KeyPressType.Number) || //only allow numbers
                    (!Char.IsLetter(e.KeyChar) && allowableKeys == KeyPressType.Alpha)  || //only allow alpha
                    (!Char.IsNumber(e.KeyChar) && !Char.IsLetter(e.KeyChar) && allowableKeys != KeyPressType.AllCharacters)) //handle everything else.
                {
                    e.Handled = true;
                }
            }
        }


        //This handler is invoked when the ScrollEvent is collected on the datalist (list of datapoints broadcasted)
        //This is used to unsubscribe to ddata when the scroll starts
        private void AssociatedParameters_VerticalScrollStarted(object sender, System.EventArgs e)
        {
            if (UnsubscribeAssociatedDatapointsEvent != null)
            {
                // Sends this view as the sender, not the list that scrolled.
                UnsubscribeAssociatedDatapointsEvent(this, e);
            }
        }

        //This handler is invoked when the ScrollEndedEvent is collected on the datalist (list of datapoints broadcasted)
        //This is used to subscribe to data again when the scroll ends
        private void AssociatedParameters_VerticalScrollEnded(object sender, System.EventArgs e)
        {
            if (SubscribeAssociatedDataPointsEvent != null)
            {
                SubscribeAssociatedDataPointsEvent(this, e);
            }
        }

        public void SetAllowableKeys(KeyPressType allowableKeys)
        {
            this.allowableKeys = allowableKeys;
        }


        /// <summary>
        /// Write-only; replaces the designer's MaxLength of 30 on both boxes.
        /// </summary>
        public int SetCharacterLimit
        {
            set
            {
                this.maxCharacterLimit = value;
                textBoxNewPassword.MaxLength = value;
                textBoxConfirmNewPassword.MaxLength = value;
            }
        }

        /// <summary>
        /// The list is shown on first use. Rows are appended and never cleared, so a second call
        /// adds a second set of rows.
        /// </summary>
        public void ShowParameters(IList<Datapoint> datapoints)
        {
            //Display Associated Parameters on gridview.
            if (!AssociatedParameters.Visible)
                AssociatedParameters.Visible = true;
         
            AssociatedParameters.BeginUpdate();
            // Distinct removes duplicates by Datapoint's default equality.
            foreach (Datapoint datapoint in datapoints.Distinct())
            {
                var item = new ProlinkListItem(datapoint.LongDescription) { Tag = datapoint };
                // subItem and item are the same object.
                ProlinkListItem subItem = item;
                // This value becomes column index 1, which UpdateDatapointValue rewrites.
                subItem.SubItems.Add(datapoint.ValueWithUnit);
                AssociatedParameters.Items.Add(subItem);
            }
            AssociatedParameters.EndUpdate();
        }
        //UpdateDatapointValue, Update display values for associated parameters
        public void UpdateDatapointValue(Datapoint datapoint)
        {
            // Every row whose Tag is a Datapoint with the same Id is updated. Rows whose Tag is
            // not a Datapoint are skipped.
            AssociatedParameters.BeginUpdate();
            foreach (ProlinkListItem rowitem in AssociatedParameters.Items)
            {
                var targetDatapoint = rowitem.Tag as Datapoint;
                if (targetDatapoint != null && targetDatapoint.Id == datapoint.Id)
                {
                    rowitem.SubItems[1].Text = datapoint.ValueWithUnit;
                }
            }
            AssociatedParameters.EndUpdate();

        }
        //Get Associated Datapoint Collection during scrolling
        public IList<Datapoint> GetDatapointsToSubscribe()
        {
            IList<Datapoint> subscriberDatapoint = new List<Datapoint>();
            // Both bounds are inclusive, e.g. TopIndex 3 and BottomIndex 9 yield 7 datapoints.
            int topIndex = AssociatedParameters.TopIndex;
            int bottomIndex = AssociatedParameters.BottomIndex;
            for (int i = topIndex; i <= bottomIndex; ++i)
            {
                // A row whose Tag is not a Datapoint adds null to the result.
                subscriberDatapoint.Add(AssociatedParameters.Items[i].Tag as Datapoint);
            }
            return subscriberDatapoint;
        }
    }
}
