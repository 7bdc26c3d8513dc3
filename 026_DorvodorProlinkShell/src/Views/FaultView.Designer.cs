#pragma warning disable 0618

using OpenNETCF.IoC;

namespace Dorvodor.Prolink.Shell.Views
{
    partial class FaultView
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
            if (disposing)
            {
                RootWorkItem.Workspaces.Remove(deckWorkspaceImage);
                RootWorkItem.Workspaces.Remove(deckWorkspaceLogin);
                RootWorkItem.Workspaces.Remove(deckWorkspaceRemoveInstall);
                RootWorkItem.Workspaces.Remove(deckWorkspaceTesting);
                
                var urlLookupView = RootWorkItem.SmartParts.Get<RepairConnectImageView>("view:RepairConnectImage");
                if (urlLookupView != null)
                    RootWorkItem.SmartParts.Remove(urlLookupView);
                var testingRepairConnectImageDataView = RootWorkItem.SmartParts.GetOrCreate<RepairConnectDataView>("view:RepairConnectImageData");
                if (testingRepairConnectImageDataView != null)
                    RootWorkItem.SmartParts.Remove(testingRepairConnectImageDataView);

                var testingRepairConnectImageMenuView = RootWorkItem.SmartParts.GetOrCreate<RepairConnectMenuView>("view:RepairConnectImageMenu");
                if (testingRepairConnectImageMenuView != null)
                    RootWorkItem.SmartParts.Remove(testingRepairConnectImageMenuView);

                var testingRepairConnectDataView = RootWorkItem.SmartParts.Get<RepairConnectDataView>("view:RepairConnectTestingData");
                if (testingRepairConnectDataView != null)
                    RootWorkItem.SmartParts.Remove(testingRepairConnectDataView);

                var testingRepairConnectMenuView = RootWorkItem.SmartParts.Get<RepairConnectMenuView>("view:RepairConnectTestingMenu");
                if (testingRepairConnectMenuView != null)
                    RootWorkItem.SmartParts.Remove(testingRepairConnectMenuView);

                var repairConnectRemoveInstallDataView = RootWorkItem.SmartParts.Get<RepairConnectDataView>("view:RepairConnectRemoveInstallData");
                if (repairConnectRemoveInstallDataView != null)
                    RootWorkItem.SmartParts.Remove(repairConnectRemoveInstallDataView);

                var repairConnectRemoveInstallMenuView = RootWorkItem.SmartParts.Get<RepairConnectMenuView>("view:RepairConnectRemoveInstallMenu");
                if (repairConnectRemoveInstallMenuView != null)
                    RootWorkItem.SmartParts.Remove(repairConnectRemoveInstallMenuView);

                var repairConnectLoginView = RootWorkItem.SmartParts.Get<RepairConnectLoginView>("view:RepairConnectLogin");
                if (repairConnectLoginView != null)
                    RootWorkItem.SmartParts.Remove(repairConnectLoginView);
                var repairConnectUsernameView = RootWorkItem.SmartParts.Get<RepairConnectUsernameView>("view:RepairConnectUsername");
                if (repairConnectUsernameView != null)
                    RootWorkItem.SmartParts.Remove(repairConnectUsernameView);

                var repairConnectMessageView = RootWorkItem.SmartParts.Get<RepairConnectMessageView>("view:RepairConnectMessage");
                if (repairConnectMessageView != null)
                    RootWorkItem.SmartParts.Remove(repairConnectMessageView);

                RootWorkItem.SmartParts.Remove(this);
            }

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
            this.labelFaultDetails = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelFaultDescription = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.prolinkTabControl1 = new Dorvodor.Prolink.Controls.ProlinkTabControl();
            this.prolinkTabPageDescription = new Dorvodor.Prolink.Controls.ProlinkTabPage();
            this.prolinkWebBrowserDescription = new Dorvodor.Prolink.Controls.ProlinkWebBrowser();
            this.prolinkTabPageCodeTips = new Dorvodor.Prolink.Controls.ProlinkTabPage();
            this.prolinkWebBrowserCodeTips = new Dorvodor.IQ.SimpleHtml.SimpleBrowser();
            this.prolinkTabPageFreezeFrame = new Dorvodor.Prolink.Controls.ProlinkTabPage();
            this.prolinkListFreezeFrame = new Dorvodor.Prolink.Controls.ProlinkList();
            this.prolinkListColumnHeaderDescription = new Dorvodor.Prolink.Controls.ProlinkListColumnHeader();
            this.prolinkListColumnHeaderFirstValue = new Dorvodor.Prolink.Controls.ProlinkListColumnHeader();
            this.prolinkListColumnHeaderUnits = new Dorvodor.Prolink.Controls.ProlinkListColumnHeader();
            this.prolinkTabPageRepairConnect = new Dorvodor.Prolink.Controls.ProlinkTabPage();
            this.deckWorkspaceLogin = new OpenNETCF.IoC.UI.DeckWorkspace();
            this.prolinkTabPageTesting = new Dorvodor.Prolink.Controls.ProlinkTabPage();
            this.deckWorkspaceTesting = new OpenNETCF.IoC.UI.DeckWorkspace();
            this.prolinkTabPageSpecs = new Dorvodor.Prolink.Controls.ProlinkTabPage();
            this.prolinkWebBrowserSpecs = new Dorvodor.Prolink.Controls.ProlinkWebBrowser();
            this.prolinkTabPageWiringLocator = new Dorvodor.Prolink.Controls.ProlinkTabPage();
            this.deckWorkspaceImage = new OpenNETCF.IoC.UI.DeckWorkspace();
            this.prolinkTabPageRemoveInstall = new Dorvodor.Prolink.Controls.ProlinkTabPage();
            this.deckWorkspaceRemoveInstall = new OpenNETCF.IoC.UI.DeckWorkspace();
            this.buttonBack = new Dorvodor.Prolink.Controls.ProlinkBackButton();
            this.sideTabPagePanel1 = new Dorvodor.Prolink.Shell.Views.SideTabPagePanel();
            this.button2 = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.button1 = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.labelHeader = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.prolinkTabControl1.SuspendLayout();
            this.prolinkTabPageDescription.SuspendLayout();
            this.prolinkTabPageCodeTips.SuspendLayout();
            this.prolinkTabPageFreezeFrame.SuspendLayout();
            this.prolinkTabPageRepairConnect.SuspendLayout();
            this.prolinkTabPageTesting.SuspendLayout();
            this.prolinkTabPageSpecs.SuspendLayout();
            this.prolinkTabPageWiringLocator.SuspendLayout();
            this.prolinkTabPageRemoveInstall.SuspendLayout();
            this.sideTabPagePanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelFaultDetails
            // 
            this.labelFaultDetails.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelFaultDetails.BackColor = System.Drawing.Color.Gray;
            this.labelFaultDetails.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.labelFaultDetails.ForeColor = System.Drawing.Color.White;
            this.labelFaultDetails.Location = new System.Drawing.Point(4, 2);
            this.labelFaultDetails.Name = "labelFaultDetails";
            this.labelFaultDetails.Size = new System.Drawing.Size(792, 22);
            this.labelFaultDetails.TabIndex = 0;
            this.labelFaultDetails.TextAlign = CE.Drawing.ContentAlignmentEx.MiddleLeft;
            // 
            // labelFaultDescription
            // 
            this.labelFaultDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelFaultDescription.AutoEllipsis = true;
            this.labelFaultDescription.BackColor = System.Drawing.Color.Gray;
            this.labelFaultDescription.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.labelFaultDescription.ForeColor = System.Drawing.Color.White;
            this.labelFaultDescription.Location = new System.Drawing.Point(6, 24);
            this.labelFaultDescription.Name = "labelFaultDescription";
            this.labelFaultDescription.Size = new System.Drawing.Size(790, 22);
            this.labelFaultDescription.TabIndex = 1;
            // 
            // prolinkTabControl1
            // 
            this.prolinkTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.prolinkTabControl1.Controls.Add(this.prolinkTabPageDescription);
            this.prolinkTabControl1.Controls.Add(this.prolinkTabPageCodeTips);
            this.prolinkTabControl1.Controls.Add(this.prolinkTabPageFreezeFrame);
            this.prolinkTabControl1.Controls.Add(this.prolinkTabPageRepairConnect);
            this.prolinkTabControl1.Controls.Add(this.prolinkTabPageTesting);
            this.prolinkTabControl1.Controls.Add(this.prolinkTabPageSpecs);
            this.prolinkTabControl1.Controls.Add(this.prolinkTabPageWiringLocator);
            this.prolinkTabControl1.Controls.Add(this.prolinkTabPageRemoveInstall);
            this.prolinkTabControl1.Location = new System.Drawing.Point(2, 46);
            this.prolinkTabControl1.Name = "prolinkTabControl1";
            this.prolinkTabControl1.SelectedIndex = 2;
            this.prolinkTabControl1.SelectedTabColor = System.Drawing.Color.OrangeRed;
            this.prolinkTabControl1.SelectedTabFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.prolinkTabControl1.Size = new System.Drawing.Size(796, 438);
            this.prolinkTabControl1.TabColor = System.Drawing.Color.Salmon;
            this.prolinkTabControl1.TabIndex = 2;
            this.prolinkTabControl1.TabSize = new System.Drawing.Size(102, 60);
            this.prolinkTabControl1.SelectedIndexChanged += new System.EventHandler(this.prolinkTabControl1_SelectedIndexChanged);
            // 
            // prolinkTabPageDescription
            // 
            this.prolinkTabPageDescription.Controls.Add(this.prolinkWebBrowserDescription);
            this.prolinkTabPageDescription.Location = new System.Drawing.Point(1, 60);
            this.prolinkTabPageDescription.Name = "prolinkTabPageDescription";
            this.prolinkTabPageDescription.Size = new System.Drawing.Size(794, 377);
            this.prolinkTabPageDescription.Text = "DESCRIPTION";
            // 
            // prolinkWebBrowserDescription
            // 
            this.prolinkWebBrowserDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.prolinkWebBrowserDescription.Location = new System.Drawing.Point(0, 0);
            this.prolinkWebBrowserDescription.Name = "prolinkWebBrowserDescription";
            this.prolinkWebBrowserDescription.Size = new System.Drawing.Size(794, 377);
            // 
            // prolinkTabPageCodeTips
            // 
            this.prolinkTabPageCodeTips.Controls.Add(this.prolinkWebBrowserCodeTips);
            this.prolinkTabPageCodeTips.Location = new System.Drawing.Point(1, 60);
            this.prolinkTabPageCodeTips.Name = "prolinkTabPageCodeTips";
            this.prolinkTabPageCodeTips.Size = new System.Drawing.Size(794, 377);
            this.prolinkTabPageCodeTips.Text = "CODE TIPS";
            // 
            // prolinkWebBrowserCodeTips
            // 
            this.prolinkWebBrowserCodeTips.Dock = System.Windows.Forms.DockStyle.Fill;
            this.prolinkWebBrowserCodeTips.Location = new System.Drawing.Point(0, 0);
            this.prolinkWebBrowserCodeTips.Name = "prolinkWebBrowserCodeTips";
            this.prolinkWebBrowserCodeTips.Size = new System.Drawing.Size(794, 377);
            this.prolinkWebBrowserCodeTips.TabIndex = 0;
            // 
            // prolinkTabPageFreezeFrame
            // 
            this.prolinkTabPageFreezeFrame.Controls.Add(this.prolinkListFreezeFrame);
            this.prolinkTabPageFreezeFrame.Location = new System.Drawing.Point(1, 60);
            this.prolinkTabPageFreezeFrame.Name = "prolinkTabPageFreezeFrame";
            this.prolinkTabPageFreezeFrame.Size = new System.Drawing.Size(794, 377);
            this.prolinkTabPageFreezeFrame.Text = "FREEZE FRAME";
            // 
            // prolinkListFreezeFrame
            // 
            this.prolinkListFreezeFrame.ColumnHeight = 30;
            this.prolinkListFreezeFrame.Columns.AddRange(new Dorvodor.Prolink.Controls.ProlinkListColumnHeader[] {
            this.prolinkListColumnHeaderDescription,
            this.prolinkListColumnHeaderFirstValue,
            this.prolinkListColumnHeaderUnits});
            this.prolinkListFreezeFrame.Dock = System.Windows.Forms.DockStyle.Fill;
            this.prolinkListFreezeFrame.DrawMode = CE.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.prolinkListFreezeFrame.GridLines = true;
            this.prolinkListFreezeFrame.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.prolinkListFreezeFrame.Location = new System.Drawing.Point(0, 0);
            this.prolinkListFreezeFrame.Name = "prolinkListFreezeFrame";
            this.prolinkListFreezeFrame.Size = new System.Drawing.Size(794, 377);
            this.prolinkListFreezeFrame.TabIndex = 0;
            this.prolinkListFreezeFrame.ValueMember = null;
            // 
            // prolinkListColumnHeaderDescription
            // 
            this.prolinkListColumnHeaderDescription.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.prolinkListColumnHeaderDescription.Spring = true;
            this.prolinkListColumnHeaderDescription.Text = "Description";
            // 
            // prolinkListColumnHeaderFirstValue
            // 
            this.prolinkListColumnHeaderFirstValue.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.prolinkListColumnHeaderFirstValue.Text = "";
            this.prolinkListColumnHeaderFirstValue.Width = 140;
            // 
            // prolinkListColumnHeaderUnits
            // 
            this.prolinkListColumnHeaderUnits.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.prolinkListColumnHeaderUnits.Text = "Units";
            // 
            // prolinkTabPageRepairConnect
            // 
            this.prolinkTabPageRepairConnect.Controls.Add(this.deckWorkspaceLogin);
            this.prolinkTabPageRepairConnect.Location = new System.Drawing.Point(1, 60);
            this.prolinkTabPageRepairConnect.Name = "prolinkTabPageRepairConnect";
            this.prolinkTabPageRepairConnect.Size = new System.Drawing.Size(794, 377);
            this.prolinkTabPageRepairConnect.Text = "PRO-LINK®\r\nREPAIR-CONNECT";
            // 
            // deckWorkspaceLogin
            // 
            this.deckWorkspaceLogin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.deckWorkspaceLogin.Location = new System.Drawing.Point(0, 0);
            this.deckWorkspaceLogin.Name = "deckWorkspaceLogin";
            this.deckWorkspaceLogin.Size = new System.Drawing.Size(794, 377);
            this.deckWorkspaceLogin.TabIndex = 1;
            // 
            // prolinkTabPageTesting
            // 
            this.prolinkTabPageTesting.Controls.Add(this.deckWorkspaceTesting);
            this.prolinkTabPageTesting.Location = new System.Drawing.Point(1, 60);
            this.prolinkTabPageTesting.Name = "prolinkTabPageTesting";
            this.prolinkTabPageTesting.Size = new System.Drawing.Size(794, 377);
            this.prolinkTabPageTesting.Text = "TESTING";
            // 
            // deckWorkspaceTesting
            // 
            this.deckWorkspaceTesting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.deckWorkspaceTesting.Location = new System.Drawing.Point(0, 0);
            this.deckWorkspaceTesting.Name = "deckWorkspaceTesting";
            this.deckWorkspaceTesting.Size = new System.Drawing.Size(794, 377);
            this.deckWorkspaceTesting.TabIndex = 0;
            this.deckWorkspaceTesting.SmartPartActivated += new System.EventHandler<OpenNETCF.IoC.DataEventArgs<OpenNETCF.IoC.UI.ISmartPart>>(this.deckWorkspace_SmartPartActivated);
            // 
            // prolinkTabPageSpecs
            // 
            this.prolinkTabPageSpecs.Controls.Add(this.prolinkWebBrowserSpecs);
            this.prolinkTabPageSpecs.Location = new System.Drawing.Point(1, 60);
            this.prolinkTabPageSpecs.Name = "prolinkTabPageSpecs";
            this.prolinkTabPageSpecs.Size = new System.Drawing.Size(794, 377);
            this.prolinkTabPageSpecs.Text = "SPECS";
            // 
            // prolinkWebBrowserSpecs
            // 
            this.prolinkWebBrowserSpecs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.prolinkWebBrowserSpecs.Location = new System.Drawing.Point(0, 0);
            this.prolinkWebBrowserSpecs.Name = "prolinkWebBrowserSpecs";
            this.prolinkWebBrowserSpecs.Size = new System.Drawing.Size(794, 377);
            this.prolinkWebBrowserSpecs.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.prolinkWebBrowserSpecs_Navigating);
            // 
            // prolinkTabPageWiringLocator
            // 
            this.prolinkTabPageWiringLocator.Controls.Add(this.deckWorkspaceImage);
            this.prolinkTabPageWiringLocator.Location = new System.Drawing.Point(1, 60);
            this.prolinkTabPageWiringLocator.Name = "prolinkTabPageWiringLocator";
            this.prolinkTabPageWiringLocator.Size = new System.Drawing.Size(794, 377);
            this.prolinkTabPageWiringLocator.Text = "WIRING/\r\nLOCATOR";
            // 
            // deckWorkspaceImage
            // 
            this.deckWorkspaceImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.deckWorkspaceImage.Location = new System.Drawing.Point(0, 0);
            this.deckWorkspaceImage.Name = "deckWorkspaceImage";
            this.deckWorkspaceImage.Size = new System.Drawing.Size(794, 377);
            this.deckWorkspaceImage.TabIndex = 1;
            this.deckWorkspaceImage.SmartPartActivated += new System.EventHandler<OpenNETCF.IoC.DataEventArgs<OpenNETCF.IoC.UI.ISmartPart>>(this.deckWorkspace_SmartPartActivated);
            // 
            // prolinkTabPageRemoveInstall
            // 
            this.prolinkTabPageRemoveInstall.Controls.Add(this.deckWorkspaceRemoveInstall);
            this.prolinkTabPageRemoveInstall.Location = new System.Drawing.Point(1, 60);
            this.prolinkTabPageRemoveInstall.Name = "prolinkTabPageRemoveInstall";
            this.prolinkTabPageRemoveInstall.Size = new System.Drawing.Size(794, 377);
            this.prolinkTabPageRemoveInstall.Text = "REMOVE\r\n& INSTALL";
            // 
            // deckWorkspaceRemoveInstall
            // 
            this.deckWorkspaceRemoveInstall.Dock = System.Windows.Forms.DockStyle.Fill;
            this.deckWorkspaceRemoveInstall.Location = new System.Drawing.Point(0, 0);
            this.deckWorkspaceRemoveInstall.Name = "deckWorkspaceRemoveInstall";
            this.deckWorkspaceRemoveInstall.Size = new System.Drawing.Size(794, 377);
            this.deckWorkspaceRemoveInstall.TabIndex = 1;
            this.deckWorkspaceRemoveInstall.SmartPartActivated += new System.EventHandler<OpenNETCF.IoC.DataEventArgs<OpenNETCF.IoC.UI.ISmartPart>>(this.deckWorkspace_SmartPartActivated);
            // 
            // buttonBack
            // 
            this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonBack.Location = new System.Drawing.Point(20, 502);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(48, 48);
            this.buttonBack.TabIndex = 4;
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // sideTabPagePanel1
            // 
            this.sideTabPagePanel1.Controls.Add(this.button2);
            this.sideTabPagePanel1.Controls.Add(this.button1);
            this.sideTabPagePanel1.Controls.Add(this.buttonBack);
            this.sideTabPagePanel1.Controls.Add(this.prolinkTabControl1);
            this.sideTabPagePanel1.Controls.Add(this.labelFaultDescription);
            this.sideTabPagePanel1.Controls.Add(this.labelFaultDetails);
            this.sideTabPagePanel1.Controls.Add(this.labelHeader);
            this.sideTabPagePanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sideTabPagePanel1.Location = new System.Drawing.Point(0, 0);
            this.sideTabPagePanel1.Name = "sideTabPagePanel1";
            this.sideTabPagePanel1.Size = new System.Drawing.Size(800, 570);
            this.sideTabPagePanel1.TabType = Dorvodor.Prolink.Controls.TabType.Outlining;
            // 
            // button2
            // 
            this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button2.Location = new System.Drawing.Point(528, 502);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(120, 48);
            this.button2.TabIndex = 7;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Location = new System.Drawing.Point(660, 502);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(120, 48);
            this.button1.TabIndex = 6;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // labelHeader
            // 
            this.labelHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelHeader.BackColor = System.Drawing.Color.Gray;
            this.labelHeader.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.labelHeader.ForeColor = System.Drawing.Color.White;
            this.labelHeader.Location = new System.Drawing.Point(2, 2);
            this.labelHeader.Name = "labelHeader";
            this.labelHeader.Size = new System.Drawing.Size(796, 44);
            this.labelHeader.TabIndex = 5;
            this.labelHeader.TextAlign = CE.Drawing.ContentAlignmentEx.MiddleLeft;
            // 
            // FaultView
            // 
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.sideTabPagePanel1);
            this.Name = "FaultView";
            this.prolinkTabControl1.ResumeLayout(false);
            this.prolinkTabPageDescription.ResumeLayout(false);
            this.prolinkTabPageCodeTips.ResumeLayout(false);
            this.prolinkTabPageFreezeFrame.ResumeLayout(false);
            this.prolinkTabPageRepairConnect.ResumeLayout(false);
            this.prolinkTabPageTesting.ResumeLayout(false);
            this.prolinkTabPageSpecs.ResumeLayout(false);
            this.prolinkTabPageWiringLocator.ResumeLayout(false);
            this.prolinkTabPageRemoveInstall.ResumeLayout(false);
            this.sideTabPagePanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private Dorvodor.Prolink.Controls.ProlinkLabel labelFaultDetails;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelFaultDescription;
        private Dorvodor.Prolink.Controls.ProlinkTabControl prolinkTabControl1;
        private Dorvodor.Prolink.Controls.ProlinkTabPage prolinkTabPageDescription;
        private Dorvodor.Prolink.Controls.ProlinkTabPage prolinkTabPageFreezeFrame;
        private Dorvodor.Prolink.Controls.ProlinkTabPage prolinkTabPageRepairConnect;
        private Dorvodor.Prolink.Controls.ProlinkWebBrowser prolinkWebBrowserDescription;
        private OpenNETCF.IoC.UI.DeckWorkspace deckWorkspaceLogin;
        private Dorvodor.Prolink.Controls.ProlinkTabPage prolinkTabPageTesting;
        private Dorvodor.Prolink.Controls.ProlinkTabPage prolinkTabPageSpecs;
        private Dorvodor.Prolink.Controls.ProlinkTabPage prolinkTabPageWiringLocator;
        private Dorvodor.Prolink.Controls.ProlinkTabPage prolinkTabPageRemoveInstall;
        private Dorvodor.Prolink.Controls.ProlinkWebBrowser prolinkWebBrowserSpecs;
        private OpenNETCF.IoC.UI.DeckWorkspace deckWorkspaceTesting;
        private Dorvodor.Prolink.Controls.ProlinkBackButton buttonBack;
        private SideTabPagePanel sideTabPagePanel1;
        private Dorvodor.Prolink.Controls.ProlinkList prolinkListFreezeFrame;
        private OpenNETCF.IoC.UI.DeckWorkspace deckWorkspaceRemoveInstall;
        private OpenNETCF.IoC.UI.DeckWorkspace deckWorkspaceImage;
        private Dorvodor.Prolink.Controls.ProlinkLabel labelHeader;
        private Dorvodor.Prolink.Controls.ProlinkListColumnHeader prolinkListColumnHeaderDescription;
        private Dorvodor.Prolink.Controls.ProlinkListColumnHeader prolinkListColumnHeaderFirstValue;
        private Dorvodor.Prolink.Controls.ProlinkButton button1;
        private Dorvodor.Prolink.Controls.ProlinkButton button2;
        private Dorvodor.Prolink.Controls.ProlinkTabPage prolinkTabPageCodeTips;
        private Dorvodor.IQ.SimpleHtml.SimpleBrowser prolinkWebBrowserCodeTips;
        private Dorvodor.Prolink.Controls.ProlinkListColumnHeader prolinkListColumnHeaderUnits;
    }
}
