namespace Dorvodor.Prolink.Shell.Dialogs
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Windows.Forms;
    using Dorvodor.IQ.Common;
    using Dorvodor.IQ.Platform.ActivationCodeDecoder;
    using Dorvodor.IQ.Xvds;
    using Dorvodor.Prolink.Controls;
    using Dorvodor.Prolink.Shell.Entities;

    /// <summary>
    /// The LMT list scan's choice: the categories, vehicles and modules of the LMT configuration
    /// file as a tree. Choosing a vehicle gives an AutoIdItem for each of its modules, choosing a
    /// module gives that one; ScanMode is the first chosen module's. OK closes with DialogResult.OK.
    /// </summary>
    public class LmtSelectionForm : Form
    {
        private const string ConfigFile = Paths.XvdsDirectory + @"\LmtConfig.xml";

        private readonly VehicleApplication application;
        private TreeView treeViewItems;
        private ProlinkButton buttonOk;
        private ProlinkButton buttonCancel;

        public LmtSelectionForm(VehicleApplication application)
        {
            this.application = application;
            // Stays empty, and ScanMode stays ListScan, unless OK is pressed.
            this.AutoIdItems = new List<AutoIdItem>();
            this.ScanMode = AutoIdScanMode.ListScan;
            InitializeComponent();

            // A missing or unreadable file leaves the tree empty.
            LmtConfigRoot root = LmtConfigRoot.Create(ConfigFile);
            if (root != null)
            {
                AddItems(this.treeViewItems.Nodes, root.Items);
            }

            UpdateView();
        }

        public List<AutoIdItem> AutoIdItems { get; private set; }

        public AutoIdScanMode ScanMode { get; private set; }

        private static void AddItems(TreeNodeCollection nodes, IEnumerable<ILmtConfigItem> items)
        {
            foreach (ILmtConfigItem item in items)
            {
                TreeNode node = nodes.Add(item.Description);
                // Each node keeps its configuration item, so the selection can be mapped back to
                // modules.
                node.Tag = item;
                var category = item as ILmtConfigCategory;
                if (category != null)
                {
                    AddItems(node.Nodes, category.Items);
                }

                var vehicle = item as ILmtConfigVehicle;
                if (vehicle != null)
                {
                    foreach (ILmtConfigModule module in vehicle.Modules)
                    {
                        node.Nodes.Add(module.Description).Tag = module;
                    }
                }
            }
        }

        /// <summary>
        /// The modules the selected node stands for: a vehicle's modules or the one module.
        /// </summary>
        private List<ILmtConfigModule> SelectedModules()
        {
            // No selected node gives an empty list, which keeps OK disabled.
            object tag = this.treeViewItems.SelectedNode?.Tag;
            var vehicle = tag as ILmtConfigVehicle;
            if (vehicle != null)
            {
                // This is the vehicle's own list, not a copy.
                return vehicle.Modules;
            }

            var modules = new List<ILmtConfigModule>();
            var module = tag as ILmtConfigModule;
            if (module != null)
            {
                modules.Add(module);
            }

            return modules;
        }

        private AutoIdItem CreateAutoIdItem(ILmtConfigModule module)
        {
            var item = new AutoIdItem
            {
                ApplicationName = this.application != null ? this.application.Description : module.Description,
                Channel = (short)module.CanChannel,
                EcuId = ParseEcuId(module.EcuId),
                EcuLongName = module.Description,
                EcuShortName = module.Description,
                IsCritical = true,
                IsVisible = true,
                ModuleId = (short)module.ModuleId,
                Protocol = module.Protocol,
                ScanMode = module.AutoIdScanMode
            };
            // Registration status and usage count only come from an application.
            if (this.application != null)
            {
                item.RegistrationStatus = this.application.RegistrationStatus;
                item.UsageCountModuleId = (short)this.application.ModuleId;
            }

            return item;
        }

        /// <summary>
        /// ECU ids are written in decimal or, with a 0x prefix, in hex; anything else is 0.
        /// </summary>
        private static short ParseEcuId(string text)
        {
            // A failed TryParse leaves value 0. For example, "0x1F" gives 31 and "31" gives 31,
            // while "abc" gives 0.
            short value;
            if (!string.IsNullOrEmpty(text) && text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                short.TryParse(text.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value);
            }
            else
            {
                short.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
            }

            return value;
        }

        private void UpdateView()
        {
            // OK is enabled only while the selection stands for at least one module.
            this.buttonOk.Enabled = SelectedModules().Count > 0;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            List<ILmtConfigModule> modules = SelectedModules();
            this.AutoIdItems = modules.ConvertAll(CreateAutoIdItem);
            // OK can only be pressed with a module selected, so modules[0] exists.
            this.ScanMode = modules[0].AutoIdScanMode;
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.treeViewItems = new TreeView();
            this.buttonOk = new ProlinkButton();
            this.buttonCancel = new ProlinkButton();
            this.SuspendLayout();
            this.treeViewItems.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.treeViewItems.Location = new Point(10, 10);
            this.treeViewItems.Size = new Size(780, 400);
            this.treeViewItems.Font = new Font("Tahoma", 12F);
            this.treeViewItems.AfterSelect += (sender, e) => UpdateView();
            this.buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOk.Location = new Point(480, 420);
            this.buttonOk.Size = new Size(150, 48);
            this.buttonOk.Text = "OK";
            this.buttonOk.Click += buttonOk_Click;
            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCancel.Location = new Point(640, 420);
            this.buttonCancel.Size = new Size(150, 48);
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.ClientSize = new Size(800, 480);
            this.Controls.Add(this.treeViewItems);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
