using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Main.Entities;
using Dorvodor.Prolink.Main.Views;
using Dorvodor.Prolink.Shell.Interfaces;
using OpenNETCF.IoC;

namespace Dorvodor.Prolink.Shell.Views
{
    /// <summary>
    /// Lists the saved reports in the chosen order. Preview and Print act on the first selected
    /// report, Delete and Move to Storage Card on all selected ones; moving needs a storage card.
    /// The view carries its own Preview, Print and Back buttons beside the footer's.
    /// </summary>
    public class ManageReportsView : ProlinkView, IManageReportsView, IButtonSupport
    {
        private ComboBox comboBoxSortBy;
        private ListBox listBoxReports;
        private ProlinkButton buttonDelete;
        private ProlinkButton buttonMove;
        private ProlinkButton buttonPreview;
        private ProlinkButton buttonPrint;
        private ProlinkBackButton buttonBack;
        private bool storageCardAttached;

        public ManageReportsView()
        {
            InitializeComponent();
        }

        public event EventHandler Delete;
        public event EventHandler MoveToStorageCard;
        public event EventHandler Preview;
        public event EventHandler Print;
        public event EventHandler<GenericEventArgs<SortBy>> Sort;

        public IEnumerable<ReportItem> SelectedReportItems
        {
            get
            {
                // The selection is copied to a list, so the result does not follow later selection
                // changes.
                return listBoxReports.SelectedItems.Cast<ReportEntry>().Select(e => e.Item).ToList();
            }

            set
            {
                // Clearing first leaves unselected every entry that is not in value. Each
                // selection change also runs UpdateView through SelectedIndexChanged.
                listBoxReports.ClearSelected();
                // Entries are matched by Path, not by reference, so items from a fresh listing
                // still select. A null value selects nothing. Entries sharing a path are all
                // selected.
                var wanted = new HashSet<string>((value ?? Enumerable.Empty<ReportItem>()).Select(r => r.Path));
                for (int i = 0; i < listBoxReports.Items.Count; i++)
                {
                    if (wanted.Contains(((ReportEntry)listBoxReports.Items[i]).Item.Path))
                    {
                        listBoxReports.SetSelected(i, true);
                    }
                }
            }
        }

        public SortByItem SelectedSortByItem
        {
            get { return comboBoxSortBy.SelectedItem as SortByItem; }
            set { comboBoxSortBy.SelectedItem = value; }
        }

        public bool StorageCardAttached
        {
            get
            {
                return storageCardAttached;
            }

            set
            {
                storageCardAttached = value;
                UpdateView();
            }
        }

        public void SetDisplayedReportItems(IEnumerable<ReportItem> reportItems)
        {
            listBoxReports.BeginUpdate();
            // Clearing the items also drops the selection. The UpdateView call below then disables
            // the selection-bound buttons.
            listBoxReports.Items.Clear();
            foreach (ReportItem item in reportItems)
            {
                listBoxReports.Items.Add(new ReportEntry(item));
            }

            listBoxReports.EndUpdate();
            UpdateView();
        }

        public void SetDisplayedSortByItems(IEnumerable<SortByItem> sortByItems)
        {
            // The handler is detached while the items are replaced, so refilling raises no Sort.
            // The previous choice is not kept.
            comboBoxSortBy.SelectedIndexChanged -= comboBoxSortBy_SelectedIndexChanged;
            comboBoxSortBy.Items.Clear();
            comboBoxSortBy.Items.AddRange(sortByItems.Cast<object>().ToArray());
            comboBoxSortBy.SelectedIndexChanged += comboBoxSortBy_SelectedIndexChanged;
        }

        public Action Button1Action { get { return () => Preview?.Invoke(this, EventArgs.Empty); } }
        /// <summary>
        /// The footer buttons follow the same rule as the view's own Preview and Print. UpdateView
        /// asks the parent to refresh them.
        /// </summary>
        public bool Button1Enabled { get { return listBoxReports.SelectedItems.Count > 0; } }
        public string Button1Text { get { return "Preview"; } }
        public Action Button2Action { get { return () => Print?.Invoke(this, EventArgs.Empty); } }
        public bool Button2Enabled { get { return listBoxReports.SelectedItems.Count > 0; } }
        public string Button2Text { get { return "Print"; } }
        public bool BackButtonVisible { get { return true; } }

        private void UpdateView()
        {
            bool hasSelection = listBoxReports.SelectedItems.Count > 0;
            buttonDelete.Enabled = hasSelection;
            // Move needs a storage card as well as a selection, which is why the
            // StorageCardAttached setter also runs UpdateView.
            buttonMove.Enabled = hasSelection && storageCardAttached;
            buttonPreview.Enabled = hasSelection;
            buttonPrint.Enabled = hasSelection;
            (Parent as IButtonSupporter)?.UpdateButtons();
        }

        private void comboBoxSortBy_SelectedIndexChanged(object sender, EventArgs e)
        {
            var item = comboBoxSortBy.SelectedItem as SortByItem;
            // SelectedItem is null when nothing is chosen, and then no Sort is raised.
            if (item != null)
            {
                Sort?.Invoke(this, new GenericEventArgs<SortBy>(item.SortBy));
            }
        }

        private void InitializeComponent()
        {
            comboBoxSortBy = new ComboBox();
            listBoxReports = new ListBox();
            buttonDelete = new ProlinkButton();
            buttonMove = new ProlinkButton();
            buttonPreview = new ProlinkButton();
            buttonPrint = new ProlinkButton();
            buttonBack = new ProlinkBackButton();
            SuspendLayout();
            comboBoxSortBy.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxSortBy.Location = new Point(10, 10);
            comboBoxSortBy.Size = new Size(300, 32);
            listBoxReports.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            listBoxReports.Location = new Point(10, 50);
            listBoxReports.Size = new Size(600, 318);
            listBoxReports.SelectionMode = SelectionMode.MultiExtended;
            listBoxReports.SelectedIndexChanged += (sender, e) => UpdateView();
            buttonDelete.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonDelete.Location = new Point(620, 50);
            buttonDelete.Size = new Size(170, 40);
            buttonDelete.Text = "Delete";
            buttonDelete.Click += (sender, e) => Delete?.Invoke(this, EventArgs.Empty);
            buttonMove.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonMove.Location = new Point(620, 100);
            buttonMove.Size = new Size(170, 40);
            buttonMove.Text = "Move to Storage Card";
            buttonMove.Click += (sender, e) => MoveToStorageCard?.Invoke(this, EventArgs.Empty);
            buttonPreview.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonPreview.Location = new Point(620, 150);
            buttonPreview.Size = new Size(170, 40);
            buttonPreview.Text = "Preview";
            buttonPreview.Click += (sender, e) => Preview?.Invoke(this, EventArgs.Empty);
            buttonPrint.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonPrint.Location = new Point(620, 200);
            buttonPrint.Size = new Size(170, 40);
            buttonPrint.Text = "Print";
            buttonPrint.Click += (sender, e) => Print?.Invoke(this, EventArgs.Empty);
            buttonBack.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            buttonBack.Location = new Point(10, 378);
            buttonBack.Size = new Size(48, 48);
            buttonBack.Click += (sender, e) => RaiseNavigateBack();
            Controls.Add(comboBoxSortBy);
            Controls.Add(listBoxReports);
            Controls.Add(buttonDelete);
            Controls.Add(buttonMove);
            Controls.Add(buttonPreview);
            Controls.Add(buttonPrint);
            Controls.Add(buttonBack);
            Size = new Size(800, 430);
            ResumeLayout(false);
            UpdateView();
        }

        /// <summary>
        /// A report as the list shows it: its name and creation time.
        /// </summary>
        private class ReportEntry
        {
            public ReportEntry(ReportItem item)
            {
                Item = item;
            }

            public ReportItem Item { get; private set; }

            public override string ToString()
            {
                // "g" is the current culture's short date and time pattern, so the listed text
                // varies with culture.
                return Item.Name + "  " + Item.CreationTime.ToString("g");
            }
        }
    }
}
