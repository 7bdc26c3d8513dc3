/*
 * Base view for lists of market applications. The list, a busy spinner, an error label and an
 * empty-list label share one screen area. ShowApplications rebuilds the list through the virtual
 * CreateListItem. Setting TaskRunning or ErrorText, and calling ShowApplications, all recompute
 * label visibility through UpdateView. Activating an item first goes to OnItemActivated; if that
 * returns false, ApplicationSelected is raised with the item's cab item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using OpenNETCF.IoC;
using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Main.Views;
using Dorvodor.Prolink.Common;

namespace Dorvodor.Prolink.Shell.Views
{
    public class MarketListView
        : ProlinkView, IMarketListView
    {
        #region Construction

        /// <summary>
        /// InitializeComponent must run first because it creates every control colored below.
        /// Clearing the label texts keeps the designer "##" placeholders from showing.
        /// </summary>
        public MarketListView()
        {
            InitializeComponent();

            // Set colors
            BackColor = MarketColors.Background;
            labelErrorMessage.BackColor = MarketColors.Background;
            labelErrorMessage.Text = string.Empty;
            labelHeader.BackColor = MarketColors.Background;
            labelHeader.ForeColor = MarketColors.Text;
            labelInstruction.BackColor = MarketColors.Background;
            labelInstruction.ForeColor = MarketColors.Text;
            labelNoItems.BackColor = MarketColors.Background;
            labelNoItems.ForeColor = MarketColors.Text;
            labelNoItems.Text = string.Empty;
            prolinkPinWheelWithText1.BackColor = MarketColors.Background;
            prolinkPinWheelWithText1.ForeColor = MarketColors.Text;
            marketApplicationList.BackColor = MarketColors.Background;
            marketApplicationList.ForeColor = MarketColors.Text;
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Clears any selection each time the view is activated, so the list reopens with nothing
        /// selected.
        /// </summary>
        public override void OnActivated()
        {
            marketApplicationList.SelectedIndex = -1;

            base.OnActivated();
        }

        #endregion

        #region Factory Methods

        protected virtual MarketApplicationListItem CreateListItem(ICabItem cabItem)
        {
            var item = new MarketApplicationListItem();

            item.Logo = LogoHelper.GetLogo(cabItem.LogoPath, new System.Drawing.Size(48, 48));
            item.Tag = cabItem;
            item.Text = cabItem.ManifestItem.Description;

            return item;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Subclasses return true to mark the activation as handled, which stops
        /// ApplicationSelected from being raised.
        /// </summary>
        protected virtual bool OnItemActivated(MarketApplicationListItem item)
        {
            return false;
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// With no task running, an empty ErrorText and 0 items, only the no-items label shows.
        /// Setting ErrorText to "x" shows the error label and hides the no-items label. While a
        /// task runs, both labels are hidden.
        /// </summary>
        protected virtual void UpdateView()
        {
            labelErrorMessage.Visible = !TaskRunning && !string.IsNullOrEmpty(ErrorText);
            labelNoItems.Visible = !TaskRunning && string.IsNullOrEmpty(ErrorText) && marketApplicationList.Items.Count == 0;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// The handler is copied to a local variable so the null check and the call use the same
        /// delegate. The cast yields null if Tag is not an ICabItem.
        /// </summary>
        private void marketApplicationList1_ItemActivate(object sender, EventArgs e)
        {
            if (OnItemActivated(marketApplicationList.SelectedItem) == false)
            {
                var handler = ApplicationSelected;
                if (handler != null)
                {
                    var cabItem = marketApplicationList.SelectedItem.Tag as ICabItem;

                    handler(this, new GenericEventArgs<ICabItem>(cabItem));
                }
            }
        }

        #endregion

        #region Declarations

        IContainer components = null;
        private ProlinkPinWheelWithText prolinkPinWheelWithText1;
        private ProlinkLabel labelErrorMessage;
        protected ProlinkLabel labelHeader;
        protected ProlinkLabel labelInstruction;
        protected MarketApplicationList marketApplicationList;
        protected ProlinkLabel labelNoItems;
        public event EventHandler<GenericEventArgs<ICabItem>> ApplicationSelected;

        #endregion

        #region Properties

        /// <summary>
        /// The setter refreshes visibility, so the error label appears or hides as soon as the text
        /// changes.
        /// </summary>
        public string ErrorText
        {
            get { return labelErrorMessage.Text; }
            set
            {
                labelErrorMessage.Text = value;
                UpdateView();
            }
        }

        /// <summary>
        /// Unlike ErrorText, this setter does not call UpdateView; it only changes the label's
        /// text.
        /// </summary>
        public string NoItemsText
        {
            get { return labelNoItems.Text; ; }
            set { labelNoItems.Text = value; }
        }

        public string TaskMessage
        {
            get { return prolinkPinWheelWithText1.Text; }
            set { prolinkPinWheelWithText1.Text = value; }
        }

        /// <summary>
        /// The running state is stored as the spinner's Animating flag. The setter also shows or
        /// hides the spinner.
        /// </summary>
        public bool TaskRunning
        {
            get { return prolinkPinWheelWithText1.Animating; }
            set
            {
                prolinkPinWheelWithText1.Animating = value;
                prolinkPinWheelWithText1.Visible = value;
                UpdateView();
            }
        }

        #endregion

        #region IMarketListView

        /// <summary>
        /// A null sequence simply leaves the list empty. BeginUpdate and EndUpdate bracket the
        /// rebuild, and UpdateView runs after the new item count is known.
        /// </summary>
        public void ShowApplications(IEnumerable<ICabItem> cabItems)
        {
            marketApplicationList.BeginUpdate();

            marketApplicationList.Items.Clear();

            if (cabItems != null)
            {
                foreach (var cabItem in cabItems)
                {
                    var item = CreateListItem(cabItem);
                    marketApplicationList.Items.Add(item);
                }
            }

            marketApplicationList.EndUpdate();

            UpdateView();
        }

        #endregion

        #region Disposal

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The list, spinner and no-items label all start at (8,60), and the error label sits at
        /// y=542, inside the list's lower area.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelHeader = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.marketApplicationList = new Dorvodor.Prolink.Controls.MarketApplicationList();
            this.prolinkPinWheelWithText1 = new Dorvodor.Prolink.Controls.ProlinkPinWheelWithText();
            this.labelErrorMessage = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelInstruction = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.labelNoItems = new Dorvodor.Prolink.Controls.ProlinkLabel();
            this.SuspendLayout();
            // 
            // labelHeader
            // 
            this.labelHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelHeader.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Regular);
            this.labelHeader.Location = new System.Drawing.Point(14, 0);
            this.labelHeader.Name = "labelHeader";
            this.labelHeader.Size = new System.Drawing.Size(783, 30);
            this.labelHeader.TabIndex = 0;
            this.labelHeader.Text = "##";
            this.labelHeader.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.MiddleCenter;
            // 
            // marketApplicationList
            // 
            this.marketApplicationList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.marketApplicationList.Location = new System.Drawing.Point(8, 60);
            this.marketApplicationList.Name = "marketApplicationList";
            this.marketApplicationList.Size = new System.Drawing.Size(784, 502);
            this.marketApplicationList.TabIndex = 1;
            this.marketApplicationList.ValueMember = null;
            this.marketApplicationList.ItemActivate += new System.EventHandler(this.marketApplicationList1_ItemActivate);
            // 
            // prolinkPinWheelWithText1
            // 
            this.prolinkPinWheelWithText1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.prolinkPinWheelWithText1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.prolinkPinWheelWithText1.Location = new System.Drawing.Point(8, 60);
            this.prolinkPinWheelWithText1.Name = "prolinkPinWheelWithText1";
            this.prolinkPinWheelWithText1.Size = new System.Drawing.Size(784, 502);
            this.prolinkPinWheelWithText1.Text = "##";
            // 
            // labelErrorMessage
            // 
            this.labelErrorMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelErrorMessage.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.labelErrorMessage.ForeColor = System.Drawing.Color.Red;
            this.labelErrorMessage.Location = new System.Drawing.Point(8, 542);
            this.labelErrorMessage.Name = "labelErrorMessage";
            this.labelErrorMessage.Size = new System.Drawing.Size(784, 20);
            this.labelErrorMessage.TabIndex = 2;
            this.labelErrorMessage.Text = "##";
            this.labelErrorMessage.Visible = false;
            // 
            // labelInstruction
            // 
            this.labelInstruction.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelInstruction.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.labelInstruction.Location = new System.Drawing.Point(14, 30);
            this.labelInstruction.Name = "labelInstruction";
            this.labelInstruction.Size = new System.Drawing.Size(783, 20);
            this.labelInstruction.TabIndex = 4;
            this.labelInstruction.Text = "##";
            // 
            // labelNoItems
            // 
            this.labelNoItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelNoItems.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.labelNoItems.Location = new System.Drawing.Point(8, 60);
            this.labelNoItems.Name = "labelNoItems";
            this.labelNoItems.Size = new System.Drawing.Size(784, 476);
            this.labelNoItems.TabIndex = 6;
            this.labelNoItems.TextAlign = Dorvodor.CE.Drawing.ContentAlignmentEx.TopCenter;
            this.labelNoItems.Visible = false;
            // 
            // MarketListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.labelNoItems);
            this.Controls.Add(this.labelInstruction);
            this.Controls.Add(this.labelErrorMessage);
            this.Controls.Add(this.prolinkPinWheelWithText1);
            this.Controls.Add(this.marketApplicationList);
            this.Controls.Add(this.labelHeader);
            this.Name = "MarketListView";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
