namespace Dorvodor.Prolink.Shell.Views
{
	partial class MigrateToUrsView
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

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MigrateToUrsView));
			this.buttonCreateNewAccount = new Dorvodor.Prolink.Controls.ProlinkButton();
			this.buttonRemindMeLater = new Dorvodor.Prolink.Controls.ProlinkButton();
			this.labelActionRequired = new Dorvodor.Prolink.Controls.ProlinkLabel();
			this.labelMessage = new Dorvodor.Prolink.Controls.ProlinkLabel();
			this.SuspendLayout();
			// 
			// buttonCreateNewAccount
			// 
			this.buttonCreateNewAccount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCreateNewAccount.Location = new System.Drawing.Point(580, 502);
			this.buttonCreateNewAccount.Name = "buttonCreateNewAccount";
			this.buttonCreateNewAccount.Size = new System.Drawing.Size(200, 48);
			this.buttonCreateNewAccount.TabIndex = 2;
			this.buttonCreateNewAccount.Text = "Create New Account";
			this.buttonCreateNewAccount.Click += new System.EventHandler(this.buttonCreateNewAccount_Click);
			// 
			// buttonRemindMeLater
			// 
			this.buttonRemindMeLater.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonRemindMeLater.Location = new System.Drawing.Point(394, 502);
			this.buttonRemindMeLater.Name = "buttonRemindMeLater";
			this.buttonRemindMeLater.Size = new System.Drawing.Size(180, 48);
			this.buttonRemindMeLater.TabIndex = 3;
			this.buttonRemindMeLater.Text = "Remind Me Later";
			this.buttonRemindMeLater.Click += new System.EventHandler(this.buttonRemindMeLater_Click);
			// 
			// labelActionRequired
			// 
			this.labelActionRequired.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			            | System.Windows.Forms.AnchorStyles.Right)));
			this.labelActionRequired.Font = new System.Drawing.Font("Tahoma", 28F, System.Drawing.FontStyle.Regular);
			this.labelActionRequired.Location = new System.Drawing.Point(200, 80);
			this.labelActionRequired.Name = "labelActionRequired";
			this.labelActionRequired.Size = new System.Drawing.Size(400, 64);
			this.labelActionRequired.TabIndex = 0;
			this.labelActionRequired.Text = "Action Required";
			this.labelActionRequired.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.BottomCenter;
			// 
			// labelMessage
			// 
			this.labelMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			            | System.Windows.Forms.AnchorStyles.Left) 
			            | System.Windows.Forms.AnchorStyles.Right)));
			this.labelMessage.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.labelMessage.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
			this.labelMessage.Location = new System.Drawing.Point(85, 186);
			this.labelMessage.Name = "labelMessage";
			this.labelMessage.Size = new System.Drawing.Size(630, 162);
			this.labelMessage.TabIndex = 1;
			this.labelMessage.Text = resources.GetString("labelMessage.Text");
			// 
			// MigrateToUrsView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.labelMessage);
			this.Controls.Add(this.labelActionRequired);
			this.Controls.Add(this.buttonRemindMeLater);
			this.Controls.Add(this.buttonCreateNewAccount);
			this.Name = "MigrateToUrsView";
			this.ResumeLayout(false);
		}

		private Dorvodor.Prolink.Controls.ProlinkButton buttonCreateNewAccount;
		private Dorvodor.Prolink.Controls.ProlinkButton buttonRemindMeLater;
		private Dorvodor.Prolink.Controls.ProlinkLabel labelActionRequired;
		private Dorvodor.Prolink.Controls.ProlinkLabel labelMessage;
	}
}
