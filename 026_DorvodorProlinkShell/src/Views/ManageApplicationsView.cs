/*
 * Shows a left-hand list of application categories beside a deck workspace and sends each chosen
 * category to ApplicationController.NavigateTo under a fixed view name. A category is chosen in
 * one of three ways: the user activates a list item, a caller sets ApplicationInfoType, or first
 * activation falls back to Available Upgrades. NumberOfAvailableUpgrades drives a badge on the
 * upgrades item through UpdateView. The constructor registers the workspace with RootWorkItem
 * under a fixed key, and Dispose closes its smart parts and removes that registration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Main;
using Dorvodor.Prolink.Main.Entities;
using Dorvodor.Prolink.Main.Views;
using Dorvodor.Prolink.Shell.Properties;
using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Prolink.Shell.Views
{
    public class ManageApplicationsView : ProlinkView, IManageApplicationsView
    {
        private MarketListItem itemLogo;
        private MarketListItem itemAvailableUpgrades;
        private MarketListItem itemAvailableApps;
        private MarketListItem itemComingSoon;
        private MarketListItem itemInstalledApps;
        private ApplicationInfoType applicationInfoType;
        private int numberOfAvailableUpgrades;
        private System.ComponentModel.IContainer components = null;

        public ManageApplicationsView()
        {
            // InitializeComponent must run first because it creates buttonExit and marketList1.
            // The styling below then overrides designer values such as the transparent
            // PushedColor.
            InitializeComponent();

            this.buttonExit.BorderColor = MarketColors.Border;
            this.buttonExit.Font = this.marketList1.Font;
            this.buttonExit.ForeColor = MarketColors.Text;
            this.buttonExit.PushedColor = MarketColors.Background;

            //Register the Work Space to ensure it can be closed when we go back
            RootWorkItem.Workspaces.Add(this.deckWorkspaceBody, "workspace:ManageApplications");

            // The logo item is not selectable, so marketList1_ItemActivate never needs to handle
            // it. Items appear in the order they are added here.
            itemLogo = new MarketListItem { ImageIndex = 0, Logo = Resources.logo, Selectable = false };
            itemAvailableUpgrades = new MarketListItem("Available Upgrades");
            itemAvailableApps = new MarketListItem("Available Apps");
            itemComingSoon = new MarketListItem("Coming Soon");
            itemInstalledApps = new MarketListItem("Installed Apps");

            marketList1.Items.Add(itemLogo);
            marketList1.Items.Add(itemAvailableUpgrades);
            marketList1.Items.Add(itemAvailableApps);
            marketList1.Items.Add(itemComingSoon);
            marketList1.Items.Add(itemInstalledApps);

        }

        public override void OnActivated()
        {
            base.OnActivated();
            // A default is applied only when nothing is selected yet. Later activations keep the
            // current selection and do not navigate again.
            if (marketList1.SelectedItem == null)
            {
                marketList1.SelectedItem = itemAvailableUpgrades;

                ApplicationController.NavigateTo("AvailableUpgrades");
            }

            UpdateView();
        }
        /// <summary>
        /// The view names match those in marketList1_ItemActivate, so picking a tab in code and
        /// picking it by hand open the same view. Any other enum value leaves both the selection
        /// and the workspace unchanged.
        /// </summary>
        private void SelectTab(ApplicationInfoType appInfoType)
        {
            switch (appInfoType)
            {
                case ApplicationInfoType.AvailableApplications:

                    this.marketList1.SelectedItem = itemAvailableApps;
                    ApplicationController.NavigateTo("AvailableApplications");
                    break;

                case ApplicationInfoType.AvailableUpgrade:

                    this.marketList1.SelectedItem = itemAvailableUpgrades;
                    ApplicationController.NavigateTo("AvailableUpgrades");
                    break;

                case ApplicationInfoType.ComingSoon:

                    this.marketList1.SelectedItem = itemComingSoon;
                    ApplicationController.NavigateTo("ComingSoonApplications");
                    break;

                case ApplicationInfoType.InstalledApp:

                    this.marketList1.SelectedItem = itemInstalledApps;
                    ApplicationController.NavigateTo("InstalledApplications");
                    break;

            }
        }
        private void UpdateView()
        {
            // For example, 3 upgrades shows the badge "3", while 0 or a negative count clears the
            // badge by setting it to null.
            if (numberOfAvailableUpgrades > 0)
            {
                itemAvailableUpgrades.BadgeText = numberOfAvailableUpgrades.ToString();
            }
            else
            {
                itemAvailableUpgrades.BadgeText = null;
            }
        }

        private void buttonExit_Click(object sender, EventArgs e)
        {
            this.RaiseNavigateBack();
        }

        private void marketList1_ItemActivate(object sender, EventArgs e)
        {
            // Items are compared by reference against the fields created in the constructor. Any
            // other item, such as the logo, falls through without navigating.
            if (marketList1.SelectedItem != null)
            {
                if (marketList1.SelectedItem == itemAvailableUpgrades)
                {
                    ApplicationController.NavigateTo("AvailableUpgrades");
                }
                else if (marketList1.SelectedItem == itemAvailableApps)
                {
                    ApplicationController.NavigateTo("AvailableApplications");
                }
                else if (marketList1.SelectedItem == itemComingSoon)
                {
                    ApplicationController.NavigateTo("ComingSoonApplications");
                }
                else if (marketList1.SelectedItem == itemInstalledApps)
                {
                    ApplicationController.NavigateTo("InstalledApplications");
                }
            }
        }

        #region IManageApplicationsView

        public int NumberOfAvailableUpgrades
        {
            get
            {
                return numberOfAvailableUpgrades;
            }

            set
            {
                // UpdateView runs only when the count actually changes, so setting the same value
                // again does nothing.
                if (numberOfAvailableUpgrades != value)
                {
                    numberOfAvailableUpgrades = value;
                    UpdateView();
                }
            }
        }

        public ApplicationInfoType ApplicationInfoType
        {
            get
            {
                return applicationInfoType;
            }

            set
            {
                // This setter has no equality check, so assigning the current value again still
                // re-selects the item and navigates again.
                applicationInfoType = value;
                SelectTab(applicationInfoType);
            }
        }

        #endregion
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The loop walks a copied list from the last part to the first, so closing parts
                // cannot disturb the sequence being iterated. The workspace registration made in
                // the constructor is removed afterwards.
                var allParts = this.deckWorkspaceBody.SmartParts.ToList();
                for (int index = allParts.Count - 1; index >= 0; index--)
                {
                    this.deckWorkspaceBody.Close(allParts[index]);
                }
                RootWorkItem.Workspaces.Remove(this.deckWorkspaceBody);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// The list is docked left at 180 pixels wide, and the workspace fills the area from x =
        /// 180. The 180 × 60 exit button sits at the bottom-left over the list and is added first,
        /// which puts it on top in z-order.
        /// </summary>
        private void InitializeComponent()
        {
            this.marketList1 = new Dorvodor.Prolink.Controls.MarketList();
            this.deckWorkspaceBody = new OpenNETCF.IoC.UI.DeckWorkspace();
            this.buttonExit = new Dorvodor.Prolink.Controls.MarketButton();
            this.SuspendLayout();
            // 
            // marketList1
            // 
            this.marketList1.Dock = System.Windows.Forms.DockStyle.Left;
            this.marketList1.Location = new System.Drawing.Point(0, 0);
            this.marketList1.Name = "marketList1";
            this.marketList1.SelectedItem = null;
            this.marketList1.Size = new System.Drawing.Size(180, 570);
            this.marketList1.TabIndex = 0;
            this.marketList1.ValueMember = null;
            this.marketList1.ItemActivate += new System.EventHandler(this.marketList1_ItemActivate);
            // 
            // deckWorkspaceBody
            // 
            this.deckWorkspaceBody.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.deckWorkspaceBody.Location = new System.Drawing.Point(180, 0);
            this.deckWorkspaceBody.Name = "deckWorkspaceBody";
            this.deckWorkspaceBody.Size = new System.Drawing.Size(620, 570);
            this.deckWorkspaceBody.TabIndex = 1;
            this.deckWorkspaceBody.TabStop = false;
            // 
            // buttonExit
            // 
            this.buttonExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonExit.Location = new System.Drawing.Point(0, 510);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.PushedColor = System.Drawing.Color.Transparent;
            this.buttonExit.Size = new System.Drawing.Size(180, 60);
            this.buttonExit.TabIndex = 2;
            this.buttonExit.Text = "Exit";
            this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
            // 
            // ManageApplicationsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.buttonExit);
            this.Controls.Add(this.marketList1);
            this.Controls.Add(this.deckWorkspaceBody);
            this.Name = "ManageApplicationsView";
            this.ResumeLayout(false);
        }
        private Dorvodor.Prolink.Controls.MarketList marketList1;
        private OpenNETCF.IoC.UI.DeckWorkspace deckWorkspaceBody;
        private Dorvodor.Prolink.Controls.MarketButton buttonExit;
    }
}
