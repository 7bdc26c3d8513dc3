/*
 * A screen that asks for a BP code and shows how many loan days remain and who owns the device.
 * The DaysRemaining, Owner and BpCode setters, and every edit to the text box or the show
 * checkbox, go through UpdateView, which recomputes all derived display state from the current
 * values. OK raises VerifyBpCode with empty arguments, so the entered code is only available by
 * reading BpCode back. ErrorMessage is kept separately and UpdateView never changes it.
 */
namespace Dorvodor.Prolink.Shell.Views
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Dorvodor.Prolink.Common;
    using Dorvodor.Prolink.Controls;
    using Strings = Dorvodor.Prolink.Common.Strings;
    using Dorvodor.Prolink.Main.Views;

    public class EnterBpCodeView : ProlinkView, IEnterBpCodeView
    {
        private IContainer components = null;
        private ProlinkBackButton buttonBack;
        private Dorvodor.Prolink.Controls.ProlinkButton buttonOk;
        private System.Windows.Forms.Label labelTitle;
        private Dorvodor.Prolink.Controls.ProlinkTextBox textBoxBpCode;
        private System.Windows.Forms.Label labelInstructions;
        private System.Windows.Forms.CheckBox checkBoxShowBpCode;
        private System.Windows.Forms.Label labelOwner;
        private System.Windows.Forms.Label labelError;
        /// <summary>
        /// Defaults to 0, so until it is set UpdateView shows the expired message.
        /// </summary>
        private int daysRemaining;
        private string owner;

        public event EventHandler VerifyBpCode;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// OK starts disabled, and each "##" label keeps that text until UpdateView or ErrorMessage
        /// replaces it. The code box accepts at most 64 characters.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonBack = new Dorvodor.Prolink.Controls.ProlinkBackButton();
            this.buttonOk = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.labelTitle = new System.Windows.Forms.Label();
            this.textBoxBpCode = new Dorvodor.Prolink.Controls.ProlinkTextBox();
            this.labelInstructions = new System.Windows.Forms.Label();
            this.checkBoxShowBpCode = new System.Windows.Forms.CheckBox();
            this.labelOwner = new System.Windows.Forms.Label();
            this.labelError = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonBack
            // 
            this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonBack.Location = new System.Drawing.Point(20, 502);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(48, 48);
            this.buttonBack.TabIndex = 2;
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.Enabled = false;
            this.buttonOk.Location = new System.Drawing.Point(640, 502);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(140, 48);
            this.buttonOk.TabIndex = 3;
            this.buttonOk.Text = "OK";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // labelTitle
            // 
            this.labelTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTitle.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.labelTitle.Location = new System.Drawing.Point(40, 60);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(740, 24);
            this.labelTitle.Text = "Enter BP Code";
            // 
            // textBoxBpCode
            // 
            this.textBoxBpCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxBpCode.Location = new System.Drawing.Point(288, 225);
            this.textBoxBpCode.MaxLength = 64;
            this.textBoxBpCode.Name = "textBoxBpCode";
            this.textBoxBpCode.Size = new System.Drawing.Size(225, 23);
            this.textBoxBpCode.TabIndex = 0;
            this.textBoxBpCode.TextChanged += new System.EventHandler(this.textBoxBpCode_TextChanged);
            // 
            // labelInstructions
            // 
            this.labelInstructions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelInstructions.Location = new System.Drawing.Point(60, 100);
            this.labelInstructions.Name = "labelInstructions";
            this.labelInstructions.Size = new System.Drawing.Size(720, 20);
            this.labelInstructions.Text = "##";
            // 
            // checkBoxShowBpCode
            // 
            this.checkBoxShowBpCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxShowBpCode.Location = new System.Drawing.Point(288, 254);
            this.checkBoxShowBpCode.Name = "checkBoxShowBpCode";
            this.checkBoxShowBpCode.Size = new System.Drawing.Size(225, 30);
            this.checkBoxShowBpCode.TabIndex = 1;
            this.checkBoxShowBpCode.Text = "Show BP Code";
            this.checkBoxShowBpCode.CheckStateChanged += new System.EventHandler(this.checkBoxShowBpCode_CheckStateChanged);
            // 
            // labelOwner
            // 
            this.labelOwner.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelOwner.Location = new System.Drawing.Point(60, 120);
            this.labelOwner.Name = "labelOwner";
            this.labelOwner.Size = new System.Drawing.Size(720, 20);
            this.labelOwner.Text = "##";
            // 
            // labelError
            // 
            this.labelError.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelError.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.labelError.ForeColor = System.Drawing.Color.Red;
            this.labelError.Location = new System.Drawing.Point(40, 346);
            this.labelError.Name = "labelError";
            this.labelError.Size = new System.Drawing.Size(738, 32);
            this.labelError.Text = "##";
            this.labelError.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // EnterBpCodeView
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.labelError);
            this.Controls.Add(this.labelOwner);
            this.Controls.Add(this.checkBoxShowBpCode);
            this.Controls.Add(this.textBoxBpCode);
            this.Controls.Add(this.labelInstructions);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.labelTitle);
            this.Name = "EnterBpCodeView";
            this.ResumeLayout(false);
        }

        public EnterBpCodeView()
        {
            this.InitializeComponent();
        }

        private void UpdateView()
        {
	        // For example, 0 shows the expired text, 1 the single-day text, and 5 is formatted
	        // into the plural text. Negative values also fall to the default branch.
	        switch (this.daysRemaining)
	        {
		        case 0:
			        this.labelInstructions.Text = Strings.LoanerPeriodExpired;
			        break;
		        case 1:
			        this.labelInstructions.Text = Strings.LoanerPeriodExpiresIn1Day;
			        break;
		        default:
			        this.labelInstructions.Text = string.Format(Strings.LoanerPeriodExpiresInXDays, this.daysRemaining);
			        break;
	        }

            // The test uses the property but the text uses the field; both hold the same value.
            if (string.IsNullOrEmpty(this.Owner))
            {
                this.labelOwner.Text = null;
            }
            else
            {
                this.labelOwner.Text = string.Format(Strings.DeviceBelongsTo, this.owner);
            }

            // OK is enabled as soon as at least one character has been typed.
            this.buttonOk.Enabled = this.textBoxBpCode.TextLength > 0;

            // password masking.
            this.textBoxBpCode.PasswordChar = this.checkBoxShowBpCode.Checked ? '\0' : '*';
        }

        private void buttonBack_Click(object sender, EventArgs e)
        {
            this.RaiseNavigateBack();
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            if (this.VerifyBpCode != null)
            {
                this.VerifyBpCode(this, EventArgs.Empty);
            }
        }

        private void checkBoxShowBpCode_CheckStateChanged(object sender, EventArgs e)
        {
            this.UpdateView();
        }

        private void textBoxBpCode_TextChanged(object sender, EventArgs e)
        {
            this.UpdateView();
        }

        public string BpCode
        {
            get 
            {
                return this.textBoxBpCode.Text;
            }

            set
            {
                this.textBoxBpCode.Text = value;
                // Setting Text to the same value raises no TextChanged, so this explicit call
                // makes sure the view is refreshed either way.
                this.UpdateView();
            }
        }

        public int DaysRemaining 
        {
            get
            {
                return this.daysRemaining;
            }

            set
            {
                this.daysRemaining = value;
                this.UpdateView();
            }
        }

        public string ErrorMessage 
        { 
            get 
            { 
                return this.labelError.Text; 
            } 

            // Does not call UpdateView, and editing the code does not clear the message; it stays
            // until it is set again.
            set 
            {
                this.labelError.Text = value;
            } 
        }

        public string Owner
        {
            get
            {
                return this.owner;
            }

            set
            {
                this.owner = value;
                this.UpdateView();
            }
        }
    }
}
