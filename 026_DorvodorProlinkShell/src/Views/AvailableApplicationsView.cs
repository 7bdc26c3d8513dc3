/*
 * Specializes MarketListView with its own header, instruction and empty-list texts and fonts. Its
 * InitializeComponent only sets properties on controls the base constructor has already created
 * and colored. It also sets NoItemsText, replacing the empty text the base constructor left in
 * labelNoItems.
 */
using System.ComponentModel;
using System.Drawing;

using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Common;

namespace Dorvodor.Prolink.Shell.Views
{
    public class AvailableApplicationsView
        : MarketListView
    {
        #region Construction

        public AvailableApplicationsView()
        {
            InitializeComponent();
        }

        #endregion
        
        #region Factory Methods

        /// <summary>
        /// Builds the same item as the base version: a 48x48 logo, the cab item in Tag for later
        /// activation, and the manifest description as text.
        /// </summary>
        protected override MarketApplicationListItem CreateListItem(ICabItem cabItem)
        {
            var item = new MarketApplicationListItem();

            item.Logo = LogoHelper.GetLogo(cabItem.LogoPath, new System.Drawing.Size(48, 48));
            item.Tag = cabItem;
            item.Text = cabItem.ManifestItem.Description;

            return item;
        }

        #endregion

        #region Disposal

        IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs after the base constructor, so these assignments override the base layout's text
        /// and fonts.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // labelHeader
            // 
            this.labelHeader.Font = new System.Drawing.Font("Arial", 16F, FontStyle.Regular);
            this.labelHeader.Text = "Available Apps";
            // 
            // labelInstruction
            // 
            this.labelInstruction.Font = new System.Drawing.Font("Arial", 10F, FontStyle.Bold);
            this.labelInstruction.Text = "Select an application:";
            // 
            // marketApplicationList
            // 
            this.marketApplicationList.Font = new System.Drawing.Font("Arial", 16F, FontStyle.Regular);
            // 
            // labelNoItems
            // 
            this.labelNoItems.Font = new System.Drawing.Font("Arial", 14F, FontStyle.Bold);
            this.labelNoItems.Text = "Currently there are no applications available";
            // 
            // AvailableApplicationsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "AvailableApplicationsView";
            this.NoItemsText = "Currently there are no applications available";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
