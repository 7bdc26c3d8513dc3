/*
 * Lists destinations as a column of radio buttons and reports the one the user picks.
 * SetDestinations rebuilds the panel with one button per item, each carrying its DestinationItem
 * in Tag. UpdateDestination later swaps in a changed item matched by Description. Every path that
 * changes the checks or their enabled state, activation included, ends in UpdateView, which
 * enables Select only while a checked, enabled button exists. Clicking Select raises
 * DestinationSelected with that item, and PromptForFilename shows a save dialog filtered to PDF
 * files.
 */
using Dorvodor.CE.Windows.Forms;
using Dorvodor.Prolink.Controls;
using Strings = Dorvodor.Prolink.Common.Strings;
using Dorvodor.Prolink.Infrastructure.Interfaces;
using Dorvodor.Prolink.Main.Entities;
using Dorvodor.Prolink.Main.Views;

using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Prolink.Shell.Views
{
    public class SelectDestinationView : ProlinkView, ISelectDestinationView
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelHeader;
        private ProlinkButton buttonSelect;
        private ProlinkBackButton buttonBack;
        private System.Windows.Forms.Panel panel1;

        public SelectDestinationView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Refreshes the Select button before base activation runs, so it matches whatever
        /// destinations are already in the panel.
        /// </summary>
        public override void OnActivated()
        {
            UpdateView();
            base.OnActivated();
        }

        /// <summary>
        /// Gets the selected destination item.
        /// </summary>
        /// <returns>Destination item.</returns>
        private DestinationItem GetSelectedDestinationItem()
        {
            // Walks the panel in control order and returns the Tag of the first button that is
            // both checked and enabled; a checked button that UpdateDestination has since disabled
            // counts as no selection and gives null.
            RadioButtonEx radioButton;
            foreach (var control in panel1.Controls)
            {
                radioButton = control as RadioButtonEx;
                if (radioButton != null)
                {
                    if (radioButton.Checked && radioButton.Enabled)
                    {
                        return (DestinationItem)radioButton.Tag;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Updates the main view.
        /// </summary>
        private void UpdateView()
        {
            var destinationItem = this.GetSelectedDestinationItem();
            // Select stays disabled when nothing usable is checked, for example after
            // SetDestinations with an empty list or with every item disabled, since then no button
            // starts checked.
            buttonSelect.Enabled = destinationItem != null;
        }

        private void buttonBack_Click(object sender, System.EventArgs e)
        {
            RaiseNavigateBack();
        }

        private void buttonSelect_Click(object sender, System.EventArgs e)
        {
            // This relies on UpdateView having enabled Select only when an item is found, so the
            // event normally carries a non-null item.
            var destinationItem = this.GetSelectedDestinationItem();
            var eventArgs = new GenericEventArgs<DestinationItem>(destinationItem);

            if (this.DestinationSelected != null)
            {
                DestinationSelected(this, eventArgs);
            }
        }

        private void radioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            UpdateView();
        }

        #region ISelectDestinationView Members

        /// <summary>
        /// Event raised when the destination has been selected.
        /// </summary>
        public event System.EventHandler<GenericEventArgs<DestinationItem>> DestinationSelected;

        /// <summary>
        /// Prompt the user for a filename.
        /// </summary>
        /// <param name="initialDirectory">Initial directory for dialog box.</param>
        /// <param name="initialFilename">Default filename.</param>
        /// <returns>Filename selected by user.</returns>
        public string PromptForFilename(string initialDirectory, string initialFilename)
        {
            using (var dialog = new ProlinkSaveFileDialog())
            {
                dialog.InitialDirectory = initialDirectory;
                dialog.FileName = initialFilename;
                dialog.Filter = Strings.PDFfiles + " (*.pdf)|*.pdf";
                // Any result other than OK, such as cancelling, returns null instead of a
                // filename.
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    return dialog.FileName;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Sets the destinations.
        /// </summary>
        /// <param name="items">The destinations.</param>
        public void SetDestinations(System.Collections.Generic.IEnumerable<DestinationItem> items)
        {
            // Clearing first makes repeated calls replace the list rather than append to it.
            panel1.Controls.Clear();
            panel1.SuspendLayout();

            var y = 0;
            var firstEnabled = false;
            var isChecked = false;

            RadioButtonEx radioButton;
            foreach (var item in items)
            {
                isChecked = false;
                // Only the first enabled item starts checked. For items that are disabled, enabled
                // and enabled, only the second is checked.
                if ((!firstEnabled) && (item.Enabled))
                {
                    firstEnabled = true;
                    isChecked = true;
                }
                radioButton = new RadioButtonEx()
                {
                    Bounds = new System.Drawing.Rectangle(0, y, panel1.Width, 24),
                    Checked = isChecked,
                    Enabled = item.Enabled,
                    Font = new System.Drawing.Font("Tahoma", 12, System.Drawing.FontStyle.Regular),
                    Tag = item,
                    Text = item.Description
                };
                radioButton.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
                panel1.Controls.Add(radioButton);
                // Rows are 24 pixels tall at 40-pixel steps, so three items sit at y = 0, 40 and
                // 80.
                y += 40;
            }

            panel1.ResumeLayout();

            // Needed because Checked is set in the initializer before the handler is attached, so
            // the default check never reaches radioButton_CheckedChanged.
            this.UpdateView();
        }

        /// <summary>
        /// Updates the destination.
        /// </summary>
        /// <param name="item">The destination.</param>
        public void UpdateDestination(DestinationItem item)
        {
            DestinationItem destinationItem;
            // The cast expects the panel to hold only RadioButtonEx controls, as SetDestinations
            // leaves it. Matching stops at the first equal Description, so with duplicate
            // descriptions only the earliest button is updated. When nothing matches, nothing
            // changes, but UpdateView still runs.
            foreach (RadioButtonEx radioButton in panel1.Controls)
            {
                destinationItem = (DestinationItem)radioButton.Tag;
                if (destinationItem.Description == item.Description)
                {
                    radioButton.Enabled = item.Enabled;
                    radioButton.Tag = item;
                    break;
                }
            }

            UpdateView();
        }

        #endregion ISelectDestinationView Members

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelHeader = new System.Windows.Forms.Label();
            this.buttonSelect = new ProlinkButton();
            this.buttonBack = new ProlinkBackButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // labelHeader
            // 
            this.labelHeader.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.labelHeader.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.labelHeader.Location = new System.Drawing.Point(40, 60);
            this.labelHeader.Name = "labelHeader";
            this.labelHeader.Size = new System.Drawing.Size(740, 24);
            this.labelHeader.Text = "Select Destination";
            // 
            // buttonSelect
            // 
            this.buttonSelect.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.buttonSelect.Location = new System.Drawing.Point(640, 502);
            this.buttonSelect.Name = "buttonSelect";
            this.buttonSelect.Size = new System.Drawing.Size(140, 48);
            this.buttonSelect.TabIndex = 3;
            this.buttonSelect.Text = "Select";
            this.buttonSelect.Click += new System.EventHandler(this.buttonSelect_Click);
            // 
            // buttonBack
            // 
            this.buttonBack.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.buttonBack.Location = new System.Drawing.Point(20, 502);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(48, 48);
            this.buttonBack.TabIndex = 4;
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panel1.Location = new System.Drawing.Point(60, 100);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(720, 360);
            // 
            // SelectDestinationView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonSelect);
            this.Controls.Add(this.labelHeader);
            this.Name = "SelectDestinationView";
            this.ResumeLayout(false);
        }
    }
}
