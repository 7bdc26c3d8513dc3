namespace Dorvodor.Prolink.Shell.Views
{
    partial class VehicleSpecsView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VehicleSpecsView));
            this.buttonPrint = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.labelVehicleSpecs = new System.Windows.Forms.Label();
            this.list1 = new Dorvodor.Prolink.Controls.List();
            this.listColumnHeader1 = new Dorvodor.Prolink.Controls.ListColumnHeader();
            this.listColumnHeader2 = new Dorvodor.Prolink.Controls.ListColumnHeader();
            this.prolinkBackButton = new Dorvodor.Prolink.Controls.ProlinkBackButton();
            this.SuspendLayout();
            // 
            // buttonPrint
            // 
            resources.ApplyResources(this.buttonPrint, "buttonPrint");
            this.buttonPrint.Name = "buttonPrint";
            this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
            // 
            // labelVehicleSpecs
            // 
            resources.ApplyResources(this.labelVehicleSpecs, "labelVehicleSpecs");
            this.labelVehicleSpecs.Name = "labelVehicleSpecs";
            // 
            // list1
            // 
            resources.ApplyResources(this.list1, "list1");
            this.list1.Columns.AddRange(new Dorvodor.Prolink.Controls.ListColumnHeader[] {
            this.listColumnHeader1,
            this.listColumnHeader2});
            this.list1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.list1.ItemHeight = 25;
            this.list1.Name = "list1";
            this.list1.Readonly = true;
            this.list1.VerticalScrollBar = true;
            // 
            // listColumnHeader1
            // 
            resources.ApplyResources(this.listColumnHeader1, "listColumnHeader1");
            // 
            // listColumnHeader2
            // 
            this.listColumnHeader2.Spring = true;
            resources.ApplyResources(this.listColumnHeader2, "listColumnHeader2");
            // 
            // prolinkBackButton
            // 
            resources.ApplyResources(this.prolinkBackButton, "prolinkBackButton");
            this.prolinkBackButton.Name = "prolinkBackButton";
            this.prolinkBackButton.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // VehicleSpecsView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.prolinkBackButton);
            this.Controls.Add(this.list1);
            this.Controls.Add(this.buttonPrint);
            this.Controls.Add(this.labelVehicleSpecs);
            this.Name = "VehicleSpecsView";
            this.ResumeLayout(false);

        }

        #endregion

        private Controls.ProlinkButton buttonPrint;
        private System.Windows.Forms.Label labelVehicleSpecs;
        private Controls.List list1;
        private Controls.ListColumnHeader listColumnHeader1;
        private Controls.ListColumnHeader listColumnHeader2;
        private Controls.ProlinkBackButton prolinkBackButton;
    }
}
