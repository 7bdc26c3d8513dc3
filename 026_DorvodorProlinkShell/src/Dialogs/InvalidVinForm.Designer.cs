namespace Dorvodor.Prolink.Shell.Dialogs
{
    public partial class InvalidVinForm
    {
        private System.ComponentModel.IContainer components;
        private Prolink.Controls.ProlinkTextBox textBoxVin;
        private CE.Windows.Forms.LabelEx labelVinError;
        private Prolink.Controls.ProlinkButton buttonOkay;
        private Prolink.Controls.ProlinkButton buttonCancel;
        private CE.Windows.Forms.LabelEx labelMessage;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.textBoxVin = new Dorvodor.Prolink.Controls.ProlinkTextBox();
            this.labelVinError = new Dorvodor.CE.Windows.Forms.LabelEx();
            this.buttonOkay = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.buttonCancel = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.labelMessage = new Dorvodor.CE.Windows.Forms.LabelEx();
            this.SuspendLayout();
            // 
            // textBoxVin
            // 
            this.textBoxVin.Location = new System.Drawing.Point( 90, 106 );
            this.textBoxVin.CharacterCasing = Dorvodor.CE.Windows.Forms.CharacterCasing.Upper;
            this.textBoxVin.MaxLength = 17;
            this.textBoxVin.Name = "textBoxVin";
            this.textBoxVin.Size = new System.Drawing.Size( 287, 23 );
            this.textBoxVin.TabIndex = 0;
            this.textBoxVin.TextChanged += this.textBoxVin_TextChanged;
            // 
            // labelVinError
            // 
            this.labelVinError.BackColor = System.Drawing.Color.LightGray;
            this.labelVinError.Font = new System.Drawing.Font( "Tahoma", 11F, System.Drawing.FontStyle.Regular );
            this.labelVinError.ForeColor = System.Drawing.Color.Red;
            this.labelVinError.Location = new System.Drawing.Point( 14, 135 );
            this.labelVinError.Name = "labelVinError";
            this.labelVinError.Size = new System.Drawing.Size( 442, 19 );
            this.labelVinError.Text = "##";
            this.labelVinError.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.Middle_Center;
            // 
            // buttonOkay
            // 
            this.buttonOkay.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.buttonOkay.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOkay.Location = new System.Drawing.Point( 318, 207 );
            this.buttonOkay.Name = "buttonOkay";
            this.buttonOkay.Size = new System.Drawing.Size( 140, 48 );
            this.buttonOkay.TabIndex = 2;
            this.buttonOkay.Text = "OK";
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point( 171, 207 );
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size( 140, 48 );
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Skip";
            // 
            // labelMessage
            // 
            this.labelMessage.BackColor = System.Drawing.Color.LightGray;
            this.labelMessage.Font = new System.Drawing.Font( "Tahoma", 14F, System.Drawing.FontStyle.Regular );
            this.labelMessage.Location = new System.Drawing.Point( 14, 25 );
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new System.Drawing.Size( 442, 46 );
            this.labelMessage.Text = "The VIN was either invalid or not received.\r\nPlease enter the correct VIN.";
            // 
            // InvalidVinForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.LightGray;
            this.ClientSize = new System.Drawing.Size( 468, 265 );
            this.Controls.Add( this.textBoxVin );
            this.Controls.Add( this.labelVinError );
            this.Controls.Add( this.buttonOkay );
            this.Controls.Add( this.buttonCancel );
            this.Controls.Add( this.labelMessage );
            this.Name = "InvalidVinForm";
            this.Text = "InvalidVinForm";
            this.ResumeLayout( false );
        }
    }
}
