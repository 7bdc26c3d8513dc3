using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Dorvodor.CE.Windows.Forms;
using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Shell.Interfaces;

namespace Dorvodor.Prolink.Shell.Views
{
    partial class RepairConnectMessageView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // RepairConnectMessageView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.Name = "RepairConnectMessageView";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
