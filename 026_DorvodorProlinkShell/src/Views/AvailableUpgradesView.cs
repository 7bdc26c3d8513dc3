using System.ComponentModel;
using System.Drawing;

using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Common;

namespace Dorvodor.Prolink.Shell.Views
{
    /// <summary>
    /// View for selecting available upgrades.
    /// </summary>
    public class AvailableUpgradesView : MarketListView
    {
        #region Private Declarations

        private System.ComponentModel.IContainer components;

        #endregion
        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public AvailableUpgradesView()
        {
            this.InitializeComponent();
        }

        #endregion
        #region Methods 

        /// <summary>
        /// Creates a market application item in the list.
        /// </summary>
        /// <param name="cabItem">The cab item.</param>
        /// <returns>The market application item.</returns>
        protected override MarketApplicationListItem CreateListItem(ICabItem cabItem)
        {
            MarketApplicationListItem item = new MarketApplicationListItem();
            // Each logo is scaled to 48 by 48 pixels for the list.
            item.Logo = LogoHelper.GetLogo(cabItem.LogoPath, new System.Drawing.Size(48, 48));
            // The tag carries the source cab item along with its list entry.
            item.Tag = cabItem;
            // The manifest description is the only text shown for the entry.
            item.Text = cabItem.ManifestItem.Description;
            return item;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();

            // AvailableUpgradesView

            // Header
            this.labelHeader.Font = new Font("Arial", 16F, System.Drawing.FontStyle.Regular);
            this.labelHeader.Text = "Available Upgrades";

            // Instruction
            this.labelInstruction.Font = new Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.labelInstruction.Text = "Select an upgrade:";

            // Item List
            this.marketApplicationList.Font = new Font("Arial", 16F, System.Drawing.FontStyle.Regular);

            // No Items
            this.labelNoItems.Font = new Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.labelNoItems.Text = "Currently there are no upgrades available";

            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "AvailableUpgradesView";
            this.NoItemsText = "Currently there are no upgrades available";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
