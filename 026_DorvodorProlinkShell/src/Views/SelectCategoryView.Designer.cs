namespace Dorvodor.Prolink.Shell.Views
{
    partial class SelectCategoryView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectCategoryView));
            this.buttonBack = new Dorvodor.Prolink.Controls.ProlinkBackButton();
            this.buttonOk = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.labelHeader = new System.Windows.Forms.Label();
            this.labelCategory = new Dorvodor.CE.Windows.Forms.LabelEx();
            this.labelController = new Dorvodor.CE.Windows.Forms.LabelEx();
            this.comboBoxCategories = new Dorvodor.Prolink.Controls.ProlinkComboBox();
            this.comboBoxControllers = new Dorvodor.Prolink.Controls.ProlinkComboBox();
            this.SuspendLayout();
            // 
            // buttonBack
            // 
            resources.ApplyResources(this.buttonBack, "buttonBack");
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // labelHeader
            // 
            resources.ApplyResources(this.labelHeader, "labelHeader");
            this.labelHeader.Name = "labelHeader";
            // 
            // labelCategory
            // 
            resources.ApplyResources(this.labelCategory, "labelCategory");
            this.labelCategory.Name = "labelCategory";
            // 
            // labelController
            // 
            resources.ApplyResources(this.labelController, "labelController");
            this.labelController.Name = "labelController";
            // 
            // comboBoxCategories
            // 
            resources.ApplyResources(this.comboBoxCategories, "comboBoxCategories");
            this.comboBoxCategories.Name = "comboBoxCategories";
            this.comboBoxCategories.SelectedIndexChanged += new System.EventHandler(this.comboBoxCategories_SelectedIndexChanged);
            // 
            // comboBoxControllers
            // 
            resources.ApplyResources(this.comboBoxControllers, "comboBoxControllers");
            this.comboBoxControllers.Name = "comboBoxControllers";
            this.comboBoxControllers.SelectedIndexChanged += new System.EventHandler(this.comboBoxControllers_SelectedIndexChanged);
            // 
            // SelectCategoryView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.labelCategory);
            this.Controls.Add(this.labelController);
            this.Controls.Add(this.comboBoxCategories);
            this.Controls.Add(this.comboBoxControllers);
            this.Controls.Add(this.labelHeader);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonOk);
            this.Name = "SelectCategoryView";
            this.ResumeLayout(false);
        }

        #endregion

        private Dorvodor.Prolink.Controls.ProlinkBackButton buttonBack;
        private Dorvodor.Prolink.Controls.ProlinkButton buttonOk;
        private System.Windows.Forms.Label labelHeader;
        private Dorvodor.CE.Windows.Forms.LabelEx labelCategory;
        private Dorvodor.CE.Windows.Forms.LabelEx labelController;
        private Dorvodor.Prolink.Controls.ProlinkComboBox comboBoxCategories;
        private Dorvodor.Prolink.Controls.ProlinkComboBox comboBoxControllers;
    }
}
