namespace Dorvodor.Prolink.Shell.Dialogs
{
    partial class ManualLoadForm
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManualLoadForm));
            this.listApplications = new Dorvodor.Prolink.Controls.List();
            this.listColumnHeader1 = new Dorvodor.Prolink.Controls.ListColumnHeader();
            this.listColumnHeader2 = new Dorvodor.Prolink.Controls.ListColumnHeader();
            this.listModules = new Dorvodor.Prolink.Controls.List();
            this.listColumnHeader3 = new Dorvodor.Prolink.Controls.ListColumnHeader();
            this.listColumnHeader4 = new Dorvodor.Prolink.Controls.ListColumnHeader();
            this.buttonLoad = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.buttonCancel = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.SuspendLayout();
            // 
            // listApplications
            // 
            this.listApplications.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.listApplications.ColumnHeight = 30;
            this.listApplications.Columns.AddRange(new Dorvodor.Prolink.Controls.ListColumnHeader[] {
            this.listColumnHeader1,
            this.listColumnHeader2});
            resources.ApplyResources(this.listApplications, "listApplications");
            this.listApplications.FullRowSelect = true;
            this.listApplications.ItemHeight = 30;
            this.listApplications.Name = "listApplications";
            this.listApplications.ScrollAlwaysVisible = true;
            this.listApplications.Sorting = Dorvodor.Prolink.Controls.SortOrder.Ascending;
            this.listApplications.VerticalScrollBar = true;
            this.listApplications.DrawColumnHeader += new Dorvodor.Prolink.Controls.DrawListColumnHeaderEventHandler(this.list_DrawColumnHeader);
            this.listApplications.DrawItem += new Dorvodor.Prolink.Controls.DrawListItemEventHandler(this.list_DrawItem);
            this.listApplications.SelectedIndexChanged += new System.EventHandler(this.listApplications_SelectedIndexChanged);
            this.listApplications.DrawSubItem += new Dorvodor.Prolink.Controls.DrawListSubItemEventHandler(this.list_DrawSubItem);
            // 
            // listColumnHeader1
            // 
            this.listColumnHeader1.Spring = true;
            resources.ApplyResources(this.listColumnHeader1, "listColumnHeader1");
            // 
            // listColumnHeader2
            // 
            resources.ApplyResources(this.listColumnHeader2, "listColumnHeader2");
            // 
            // listModules
            // 
            this.listModules.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.listModules.ColumnHeight = 30;
            this.listModules.Columns.AddRange(new Dorvodor.Prolink.Controls.ListColumnHeader[] {
            this.listColumnHeader3,
            this.listColumnHeader4});
            resources.ApplyResources(this.listModules, "listModules");
            this.listModules.FullRowSelect = true;
            this.listModules.ItemHeight = 30;
            this.listModules.Name = "listModules";
            this.listModules.ScrollAlwaysVisible = true;
            this.listModules.Sorting = Dorvodor.Prolink.Controls.SortOrder.Ascending;
            this.listModules.VerticalScrollBar = true;
            this.listModules.DrawColumnHeader += new Dorvodor.Prolink.Controls.DrawListColumnHeaderEventHandler(this.list_DrawColumnHeader);
            this.listModules.DrawItem += new Dorvodor.Prolink.Controls.DrawListItemEventHandler(this.list_DrawItem);
            this.listModules.SelectedIndexChanged += new System.EventHandler(this.listModules_SelectedIndexChanged);
            this.listModules.DrawSubItem += new Dorvodor.Prolink.Controls.DrawListSubItemEventHandler(this.list_DrawSubItem);
            // 
            // listColumnHeader3
            // 
            this.listColumnHeader3.Spring = true;
            resources.ApplyResources(this.listColumnHeader3, "listColumnHeader3");
            // 
            // listColumnHeader4
            // 
            resources.ApplyResources(this.listColumnHeader4, "listColumnHeader4");
            // 
            // buttonLoad
            // 
            this.buttonLoad.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.buttonLoad, "buttonLoad");
            this.buttonLoad.Name = "buttonLoad";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            // 
            // ManualLoadForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonLoad);
            this.Controls.Add(this.listModules);
            this.Controls.Add(this.listApplications);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Name = "ManualLoadForm";
            this.ResumeLayout(false);
        }

        #endregion

        private Dorvodor.Prolink.Controls.List listApplications;
        private Dorvodor.Prolink.Controls.List listModules;
        private Dorvodor.Prolink.Controls.ProlinkButton buttonLoad;
        private Dorvodor.Prolink.Controls.ProlinkButton buttonCancel;
        private Dorvodor.Prolink.Controls.ListColumnHeader listColumnHeader1;
        private Dorvodor.Prolink.Controls.ListColumnHeader listColumnHeader2;
        private Dorvodor.Prolink.Controls.ListColumnHeader listColumnHeader3;
        private Dorvodor.Prolink.Controls.ListColumnHeader listColumnHeader4;
    }
}
