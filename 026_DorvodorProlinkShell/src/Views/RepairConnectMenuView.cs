/*
 * Shows a list of selectable entries that fills the control and reports which one the user
 * activates. DisplayItems rebuilds the list and keeps each SelectableItem in its row's Tag. When a
 * row is activated, the handler reads that Tag back and raises ItemSelected with it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Main.Entities;
using Dorvodor.Prolink.Main.Views;

namespace Dorvodor.Prolink.Shell.Views
{
    public class RepairConnectMenuView : ProlinkView, IRepairConnectMenuView
    {
        private System.ComponentModel.IContainer components;
        private ProlinkList prolinkList1;

        /// <summary>
        /// Carries the SelectableItem behind the activated row. It is not raised when nobody
        /// subscribes.
        /// </summary>
        public event EventHandler<OpenNETCF.IoC.GenericEventArgs<SelectableItem>> ItemSelected;

        public RepairConnectMenuView()
        {
            InitializeComponent();
        }

        private void prolinkList1_ItemActivate(object sender, EventArgs e)
        {
            if (ItemSelected != null)
            {
                // The cast holds because DisplayItems stores the SelectableItem itself in each
                // row's Tag.
                var selectedItem = (SelectableItem)prolinkList1.SelectedItem.Tag;
                ItemSelected(this, new OpenNETCF.IoC.GenericEventArgs<SelectableItem>(selectedItem));
            }
        }

        public void DisplayItems(IEnumerable<SelectableItem> items)
        {

            // Clearing before adding means each call replaces the whole list. A null sequence
            // leaves the list empty.
            this.prolinkList1.BeginUpdate();
            this.prolinkList1.Items.Clear();
            if (items != null)
            {
                foreach (var item in items)
                {
                    // Sub text is shown only when it is non-empty.
                    var prolinkItem = new ProlinkListItem(item.Text)
                    {
                        Enabled = item.Enabled,
                        ShowSubText = !String.IsNullOrEmpty(item.SubText),
                        SubText = item.SubText,
                        Tag = item
                    };
                    this.prolinkList1.Items.Add(prolinkItem);
                }
            }
            this.prolinkList1.EndUpdate();
        }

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
            this.prolinkList1 = new ProlinkList();
            this.SuspendLayout();
            // 
            // prolinkList1
            // 
            this.prolinkList1.Dock = DockStyle.Fill;
            this.prolinkList1.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            this.prolinkList1.GridLines = true;
            this.prolinkList1.HeaderFont = new Font("Tahoma", 12F, FontStyle.Bold);
            this.prolinkList1.Location = new Point(0, 0);
            this.prolinkList1.Name = "prolinkList1";
            this.prolinkList1.Size = new Size(700, 400);
            this.prolinkList1.TabIndex = 0;
            this.prolinkList1.ItemActivate += new EventHandler(this.prolinkList1_ItemActivate);
            // 
            // RepairConnectMenuView
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.prolinkList1);
            this.Name = "RepairConnectMenuView";
            this.Size = new Size(700, 400);
            this.ResumeLayout(false);
        }
    }
}
