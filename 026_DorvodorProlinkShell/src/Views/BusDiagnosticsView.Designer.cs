namespace Dorvodor.Prolink.Shell.Views
{
    partial class BusDiagnosticsView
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
            this.labelTitle = new System.Windows.Forms.Label();
            this.buttonToggle = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.buttonBack = new Dorvodor.Prolink.Controls.ProlinkBackButton();
            this.labelProtocol = new System.Windows.Forms.Label();
            this.prolinkComboBoxProtocols = new Dorvodor.Prolink.Controls.ProlinkComboBox();
            this.listViewMessages = new System.Windows.Forms.ListView();
            this.columnHeaderMessages = new System.Windows.Forms.ColumnHeader();
            this.listViewDiagnostics = new System.Windows.Forms.ListView();
            this.columnHeaderModules = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderRate = new System.Windows.Forms.ColumnHeader();
            this.timerUpdateMessages = new System.Windows.Forms.Timer();
            this.pictureBoxBusStatus = new System.Windows.Forms.PictureBox();
            this.labelBusStatus = new System.Windows.Forms.Label();
            this.timerFlash = new System.Windows.Forms.Timer();
            this.label1 = new System.Windows.Forms.Label();
            this.labelConnectionSpeed = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelTitle
            // 
            this.labelTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTitle.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.labelTitle.Location = new System.Drawing.Point(40, 60);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(267, 24);
            this.labelTitle.Text = "Bus Diagnostics";
            // 
            // buttonToggle
            // 
            this.buttonToggle.Location = new System.Drawing.Point(640, 502);
            this.buttonToggle.Name = "buttonToggle";
            this.buttonToggle.Size = new System.Drawing.Size(140, 48);
            this.buttonToggle.TabIndex = 11;
            this.buttonToggle.Click += new System.EventHandler(this.buttonToggle_Click);
            // 
            // buttonBack
            // 
            this.buttonBack.Location = new System.Drawing.Point(20, 502);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(48, 48);
            this.buttonBack.TabIndex = 10;
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // labelProtocol
            // 
            this.labelProtocol.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelProtocol.Location = new System.Drawing.Point(570, 64);
            this.labelProtocol.Name = "labelProtocol";
            this.labelProtocol.Size = new System.Drawing.Size(92, 20);
            this.labelProtocol.Text = "Protocol:";
            this.labelProtocol.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // prolinkComboBoxProtocols
            // 
            this.prolinkComboBoxProtocols.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.prolinkComboBoxProtocols.Location = new System.Drawing.Point(668, 63);
            this.prolinkComboBoxProtocols.Name = "prolinkComboBoxProtocols";
            this.prolinkComboBoxProtocols.Size = new System.Drawing.Size(112, 21);
            this.prolinkComboBoxProtocols.TabIndex = 15;
            this.prolinkComboBoxProtocols.SelectionChangeCommitted += new System.EventHandler(this.prolinkComboBoxProtocols_SelectionChangeCommitted);
            // 
            // listViewMessages
            // 
            this.listViewMessages.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewMessages.Columns.Add(this.columnHeaderMessages);
            this.listViewMessages.FullRowSelect = true;
            this.listViewMessages.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewMessages.Location = new System.Drawing.Point(60, 100);
            this.listViewMessages.Name = "listViewMessages";
            this.listViewMessages.Size = new System.Drawing.Size(720, 200);
            this.listViewMessages.TabIndex = 16;
            this.listViewMessages.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderMessages
            // 
            this.columnHeaderMessages.Text = "Bus Messages";
            this.columnHeaderMessages.Width = 200;
            // 
            // listViewDiagnostics
            // 
            this.listViewDiagnostics.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewDiagnostics.Columns.Add(this.columnHeaderModules);
            this.listViewDiagnostics.Columns.Add(this.columnHeaderRate);
            this.listViewDiagnostics.FullRowSelect = true;
            this.listViewDiagnostics.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewDiagnostics.Location = new System.Drawing.Point(60, 320);
            this.listViewDiagnostics.Name = "listViewDiagnostics";
            this.listViewDiagnostics.Size = new System.Drawing.Size(720, 140);
            this.listViewDiagnostics.TabIndex = 17;
            this.listViewDiagnostics.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderModules
            // 
            this.columnHeaderModules.Text = "Modules Detected";
            this.columnHeaderModules.Width = 200;
            // 
            // columnHeaderRate
            // 
            this.columnHeaderRate.Text = "Msg/s";
            this.columnHeaderRate.Width = 80;
            // 
            // timerUpdateMessages
            // 
            this.timerUpdateMessages.Tick += new System.EventHandler(this.timerUpdateMessages_Tick);
            // 
            // pictureBoxBusStatus
            // 
            this.pictureBoxBusStatus.Location = new System.Drawing.Point(263, 63);
            this.pictureBoxBusStatus.Name = "pictureBoxBusStatus";
            this.pictureBoxBusStatus.Size = new System.Drawing.Size(20, 20);
            this.pictureBoxBusStatus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // labelBusStatus
            // 
            this.labelBusStatus.Location = new System.Drawing.Point(289, 64);
            this.labelBusStatus.Name = "labelBusStatus";
            this.labelBusStatus.Size = new System.Drawing.Size(101, 20);
            // 
            // timerFlash
            // 
            this.timerFlash.Interval = 500;
            this.timerFlash.Tick += new System.EventHandler(this.timerFlash_Tick);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Location = new System.Drawing.Point(396, 64);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(92, 20);
            this.label1.Text = "Baud Rate:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelConnectionSpeed
            // 
            this.labelConnectionSpeed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelConnectionSpeed.Location = new System.Drawing.Point(494, 64);
            this.labelConnectionSpeed.Name = "labelConnectionSpeed";
            this.labelConnectionSpeed.Size = new System.Drawing.Size(89, 20);
            // 
            // BusDiagnosticsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.labelConnectionSpeed);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labelBusStatus);
            this.Controls.Add(this.pictureBoxBusStatus);
            this.Controls.Add(this.listViewDiagnostics);
            this.Controls.Add(this.listViewMessages);
            this.Controls.Add(this.prolinkComboBoxProtocols);
            this.Controls.Add(this.labelProtocol);
            this.Controls.Add(this.buttonToggle);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.labelTitle);
            this.Name = "BusDiagnosticsView";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label labelTitle;
        private Dorvodor.Prolink.Controls.ProlinkButton buttonToggle;
        private Dorvodor.Prolink.Controls.ProlinkBackButton buttonBack;
        private System.Windows.Forms.Label labelProtocol;
        private Dorvodor.Prolink.Controls.ProlinkComboBox prolinkComboBoxProtocols;
        private System.Windows.Forms.ListView listViewMessages;
        private System.Windows.Forms.ColumnHeader columnHeaderMessages;
        private System.Windows.Forms.ListView listViewDiagnostics;
        private System.Windows.Forms.ColumnHeader columnHeaderModules;
        private System.Windows.Forms.ColumnHeader columnHeaderRate;
        private System.Windows.Forms.Timer timerUpdateMessages;
        private System.Windows.Forms.PictureBox pictureBoxBusStatus;
        private System.Windows.Forms.Label labelBusStatus;
        private System.Windows.Forms.Timer timerFlash;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelConnectionSpeed;
    }
}
