namespace Dorvodor.Prolink.Generic.Views
{
    partial class GenericEnumCalibrationView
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

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GenericEnumCalibrationView));
            this.labelCurrentValue = new System.Windows.Forms.Label();
            this.labelCurrentValueHeader = new System.Windows.Forms.Label();
            this.labelTattletaleValue = new System.Windows.Forms.Label();
            this.labelNewValueHeader = new System.Windows.Forms.Label();
            this.comboBoxValues = new Dorvodor.Prolink.Controls.ProlinkComboBox();
            this.labelTattletaleHeader = new System.Windows.Forms.Label();
            this.AssociatedParameters = new Dorvodor.Prolink.Controls.ProlinkList();
            this.prolinkListColumnHeader1 = new Dorvodor.Prolink.Controls.ProlinkListColumnHeader();
            this.prolinkListColumnHeader2 = new Dorvodor.Prolink.Controls.ProlinkListColumnHeader();
            this.specialTestPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Info
            // 
            this.Info.Click += new System.EventHandler(this.Info_Click);
            // 
            // buttonStartTest
            // 
            resources.ApplyResources(this.buttonStartTest, "buttonStartTest");
            // 
            // buttonQuitTest
            // 
            resources.ApplyResources(this.buttonQuitTest, "buttonQuitTest");
            // 
            // specialTestPanel1
            // 
            this.specialTestPanel1.Controls.Add(this.labelTattletaleHeader);
            this.specialTestPanel1.Controls.Add(this.labelTattletaleValue);
            this.specialTestPanel1.Controls.Add(this.labelCurrentValue);
            this.specialTestPanel1.Controls.Add(this.labelCurrentValueHeader);
            this.specialTestPanel1.Controls.Add(this.labelNewValueHeader);
            this.specialTestPanel1.Controls.Add(this.comboBoxValues);
            this.specialTestPanel1.Controls.Add(this.AssociatedParameters);
            resources.ApplyResources(this.specialTestPanel1, "specialTestPanel1");
            this.specialTestPanel1.Controls.SetChildIndex(this.AssociatedParameters, 0);
            this.specialTestPanel1.Controls.SetChildIndex(this.comboBoxValues, 0);
            this.specialTestPanel1.Controls.SetChildIndex(this.labelNewValueHeader, 0);
            this.specialTestPanel1.Controls.SetChildIndex(this.labelCurrentValueHeader, 0);
            this.specialTestPanel1.Controls.SetChildIndex(this.labelCurrentValue, 0);
            this.specialTestPanel1.Controls.SetChildIndex(this.labelTattletaleValue, 0);
            this.specialTestPanel1.Controls.SetChildIndex(this.labelTattletaleHeader, 0);
            this.specialTestPanel1.Controls.SetChildIndex(this.Info, 0);
            // 
            // labelCurrentValue
            // 
            resources.ApplyResources(this.labelCurrentValue, "labelCurrentValue");
            this.labelCurrentValue.Name = "labelCurrentValue";
            // 
            // labelCurrentValueHeader
            // 
            resources.ApplyResources(this.labelCurrentValueHeader, "labelCurrentValueHeader");
            this.labelCurrentValueHeader.Name = "labelCurrentValueHeader";
            // 
            // labelTattletaleValue
            // 
            resources.ApplyResources(this.labelTattletaleValue, "labelTattletaleValue");
            this.labelTattletaleValue.Name = "labelTattletaleValue";
            // 
            // labelNewValueHeader
            // 
            resources.ApplyResources(this.labelNewValueHeader, "labelNewValueHeader");
            this.labelNewValueHeader.Name = "labelNewValueHeader";
            // 
            // comboBoxValues
            // 
            resources.ApplyResources(this.comboBoxValues, "comboBoxValues");
            this.comboBoxValues.Name = "comboBoxValues";
            this.comboBoxValues.SelectedIndexChanged += new System.EventHandler(this.comboBoxValues_SelectedIndexChanged);
            // 
            // labelTattletaleHeader
            // 
            resources.ApplyResources(this.labelTattletaleHeader, "labelTattletaleHeader");
            this.labelTattletaleHeader.Name = "labelTattletaleHeader";
            // 
            // AssociatedParameters
            // 
            resources.ApplyResources(this.AssociatedParameters, "AssociatedParameters");
            this.AssociatedParameters.BackColor = System.Drawing.Color.Cornsilk;
            this.AssociatedParameters.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.AssociatedParameters.ColumnHeight = 30;
            this.AssociatedParameters.Columns.AddRange(new Dorvodor.Prolink.Controls.ProlinkListColumnHeader[] {
            this.prolinkListColumnHeader1,
            this.prolinkListColumnHeader2});
            this.AssociatedParameters.HeaderFont = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.AssociatedParameters.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.AssociatedParameters.Name = "AssociatedParameters";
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
            // GenericEnumCalibrationView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.InfoButtonVisible = true;
            this.Name = "GenericEnumCalibrationView";
            this.QuitButtonText = "Close";
            this.StartButtonText = "Update";
            this.specialTestPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label labelCurrentValue;
        private System.Windows.Forms.Label labelCurrentValueHeader;
        private System.Windows.Forms.Label labelTattletaleValue;
        private System.Windows.Forms.Label labelNewValueHeader;
        private Dorvodor.Prolink.Controls.ProlinkComboBox comboBoxValues;
        private System.Windows.Forms.Label labelTattletaleHeader;
        private Dorvodor.Prolink.Controls.ProlinkList AssociatedParameters;
        private Dorvodor.Prolink.Controls.ProlinkListColumnHeader prolinkListColumnHeader1;
        private Dorvodor.Prolink.Controls.ProlinkListColumnHeader prolinkListColumnHeader2;
    }
}
