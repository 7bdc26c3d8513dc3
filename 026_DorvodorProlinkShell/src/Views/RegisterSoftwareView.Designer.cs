namespace Dorvodor.Prolink.Shell.Views
{
    partial class RegisterSoftwareView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegisterSoftwareView));
            this.buttonBack = new Dorvodor.Prolink.Controls.ProlinkBackButton();
            this.buttonRegisterSoftware = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.labelTitle = new System.Windows.Forms.Label();
            this.linkLabelNoCd = new System.Windows.Forms.LinkLabel();
            this.labelInstructions = new System.Windows.Forms.Label();
            this.textBoxKey1 = new Dorvodor.Prolink.Controls.ProlinkTextBox();
            this.labelError = new System.Windows.Forms.Label();
            this.textBoxKey3 = new Dorvodor.Prolink.Controls.ProlinkTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxKey2 = new Dorvodor.Prolink.Controls.ProlinkTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonBack
            // 
            resources.ApplyResources(this.buttonBack, "buttonBack");
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // buttonRegisterSoftware
            // 
            resources.ApplyResources(this.buttonRegisterSoftware, "buttonRegisterSoftware");
            this.buttonRegisterSoftware.Name = "buttonRegisterSoftware";
            this.buttonRegisterSoftware.Click += new System.EventHandler(this.buttonRegisterSoftware_Click);
            // 
            // labelTitle
            // 
            resources.ApplyResources(this.labelTitle, "labelTitle");
            this.labelTitle.Name = "labelTitle";
            // 
            // linkLabelNoCd
            // 
            resources.ApplyResources(this.linkLabelNoCd, "linkLabelNoCd");
            this.linkLabelNoCd.Name = "linkLabelNoCd";
            this.linkLabelNoCd.Click += new System.EventHandler(this.linkLabelNoCd_Click);
            // 
            // labelInstructions
            // 
            resources.ApplyResources(this.labelInstructions, "labelInstructions");
            this.labelInstructions.Name = "labelInstructions";
            // 
            // textBoxKey1
            // 
            resources.ApplyResources(this.textBoxKey1, "textBoxKey1");
            this.textBoxKey1.CharacterCasing = Dorvodor.CE.Windows.Forms.CharacterCasing.Upper;
            this.textBoxKey1.Name = "textBoxKey1";
            this.textBoxKey1.TextChanged += new System.EventHandler(this.textBoxKey_TextChanged);
            this.textBoxKey1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxKey_KeyPress);
            // 
            // labelError
            // 
            resources.ApplyResources(this.labelError, "labelError");
            this.labelError.ForeColor = System.Drawing.Color.Red;
            this.labelError.Name = "labelError";
            // 
            // textBoxKey3
            // 
            resources.ApplyResources(this.textBoxKey3, "textBoxKey3");
            this.textBoxKey3.CharacterCasing = Dorvodor.CE.Windows.Forms.CharacterCasing.Upper;
            this.textBoxKey3.Name = "textBoxKey3";
            this.textBoxKey3.TextChanged += new System.EventHandler(this.textBoxKey_TextChanged);
            this.textBoxKey3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxKey_KeyPress);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // textBoxKey2
            // 
            resources.ApplyResources(this.textBoxKey2, "textBoxKey2");
            this.textBoxKey2.CharacterCasing = Dorvodor.CE.Windows.Forms.CharacterCasing.Upper;
            this.textBoxKey2.Name = "textBoxKey2";
            this.textBoxKey2.TextChanged += new System.EventHandler(this.textBoxKey_TextChanged);
            this.textBoxKey2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxKey_KeyPress);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // RegisterSoftwareView
            // 
            this.AcceptButton = this.buttonRegisterSoftware;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.textBoxKey1);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonRegisterSoftware);
            this.Controls.Add(this.textBoxKey3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBoxKey2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labelError);
            this.Controls.Add(this.labelInstructions);
            this.Controls.Add(this.linkLabelNoCd);
            this.Controls.Add(this.labelTitle);
            this.Name = "RegisterSoftwareView";
            this.ResumeLayout(false);
        }

        #endregion

        private Dorvodor.Prolink.Controls.ProlinkBackButton buttonBack;
        private Dorvodor.Prolink.Controls.ProlinkButton buttonRegisterSoftware;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.LinkLabel linkLabelNoCd;
        private System.Windows.Forms.Label labelInstructions;
        private Dorvodor.Prolink.Controls.ProlinkTextBox textBoxKey1;
        private System.Windows.Forms.Label labelError;
        private System.Windows.Forms.Label label1;
        private Dorvodor.Prolink.Controls.ProlinkTextBox textBoxKey3;
        private System.Windows.Forms.Label label2;
        private Dorvodor.Prolink.Controls.ProlinkTextBox textBoxKey2;
    }
}
