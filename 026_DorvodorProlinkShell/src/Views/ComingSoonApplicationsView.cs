/*
 * Shows manifest items in a market-style list and reports which item the user activates.
 * ShowApplicationGuides rebuilds the list from scratch, creating one row per item with a 48 by 48
 * logo and the item's description, and storing the item itself in the row's Tag. OnItemActivated
 * later reads that Tag back and passes the item out through ManifestItemSelected. The labels and
 * the list are inherited controls; this class only sets their fonts and fixed texts.
 */
namespace Dorvodor.Prolink.Shell.Views
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Dorvodor.IQ.TouchControls;
    using Dorvodor.Prolink.Common;
    using Dorvodor.Prolink.Controls;
    using Dorvodor.Prolink.Infrastructure.Entities;
    using Dorvodor.Prolink.Main.Views;
    using OpenNETCF.IoC;

    public class ComingSoonApplicationsView : MarketListView, IComingSoonApplicationsView
    {
        private IContainer components = null;

        public event EventHandler<GenericEventArgs<ManifestItem>> ManifestItemSelected;
        
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// NoItemsText is set to the same sentence as labelNoItems.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // labelHeader
            // 
            this.labelHeader.Font = new Font("Arial", 16F, FontStyle.Regular);
            this.labelHeader.Text = "Coming Soon";
            // 
            // labelInstruction
            // 
            this.labelInstruction.Font = new Font("Arial", 10F, FontStyle.Bold);
            this.labelInstruction.Text = "Select an application:";
            // 
            // marketApplicationList
            // 
            this.marketApplicationList.Font = new Font("Arial", 16F, FontStyle.Regular);
            // 
            // labelNoItems
            // 
            this.labelNoItems.Font = new Font("Arial", 14F, FontStyle.Bold);
            this.labelNoItems.Text = "Currently there are no up-coming applications to display";
            // 
            // ComingSoonApplicationsView
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Name = "ComingSoonApplicationsView";
            this.NoItemsText = "Currently there are no up-coming applications to display";
            this.ResumeLayout(false);
        }

        public ComingSoonApplicationsView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Keeping the manifest item in Tag lets OnItemActivated recover it without a lookup.
        /// </summary>
        private MarketApplicationListItem CreateListItem(ManifestItem manifestItem)
        {
            MarketApplicationListItem listItem = new MarketApplicationListItem();

            listItem.Logo = LogoHelper.GetLogo(manifestItem.LogoLink, new Size(48, 48));
            listItem.Tag = manifestItem;
            listItem.Text = manifestItem.Description;

            return listItem;
        }

        /// <summary>
        /// Returns true whether or not anyone is subscribed. Because of the as-cast, a row whose
        /// Tag is not a ManifestItem sends null in the event arguments.
        /// </summary>
        protected override bool OnItemActivated(MarketApplicationListItem item)
        {
            EventHandler<GenericEventArgs<ManifestItem>> handler = this.ManifestItemSelected;
            if (handler != null)
            {
                ManifestItem manifestItem = item.Tag as ManifestItem;

                handler(this, new GenericEventArgs<ManifestItem>(manifestItem));
            }

            return true;
        }

        public void ShowApplicationGuides(IEnumerable<ManifestItem> manifestItems)
        {
            // Clearing first makes each call replace the list rather than add to it. A null
            // argument leaves the list empty, and the Begin/End pair wraps all the changes.
            this.marketApplicationList.BeginUpdate();
            this.marketApplicationList.Items.Clear();

            if (manifestItems != null)
            {
                MarketApplicationListItem listItem;

                foreach (var item in manifestItems)
                {
                    listItem = this.CreateListItem(item);

                    this.marketApplicationList.Items.Add(listItem);
                }
            }

            this.marketApplicationList.EndUpdate();

            this.UpdateView();
        }
    }
}
