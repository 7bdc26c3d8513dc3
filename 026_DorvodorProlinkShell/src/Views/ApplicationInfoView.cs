using System;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Main.Entities;
using Dorvodor.Prolink.Main.Views;
using Dorvodor.Prolink.Shell.Interfaces;

namespace Dorvodor.Prolink.Shell.Views
{
    /// <summary>
    /// One application's details, with its own buttons (the market workspace shows no footer
    /// buttons) for what fits the kind of entry: Install for an available or uninstalled one,
    /// Upgrade for an upgrade (or an installed one with an upgrade), Register and Uninstall for an
    /// installed one, and Guide when the application has a guide, opened in the PDF viewer.
    /// </summary>
    public class ApplicationInfoView : ProlinkView, IApplicationInfoView, IButtonSupport
    {
        /// <summary>
        /// Process.Start throws when no file is at this absolute device path.
        /// </summary>
        private const string PdfViewerFilename = "\\Hard Disk\\DORVODOR\\xVDS\\PDFViewer\\PdfViewer.exe";

        private PictureBox pictureBoxLogo;
        private ProlinkButton buttonInstall;
        private ProlinkButton buttonUpgrade;
        private ProlinkButton buttonUninstall;
        private ProlinkButton buttonRegister;
        private ProlinkButton buttonGuide;
        private Label labelHeader;
        private Label labelName;
        private Label labelDetails;
        private ApplicationInfoType infoType;
        private bool isRegistered;
        private bool isUpdateAvailable;
        private bool isUpgradeAvailable;
        private bool taskRunning;
        private int trialsRemaining;
        private Version applicationVersion;
        private Uri applicationGuideUri;

        public ApplicationInfoView()
        {
            InitializeComponent();
        }

        public event EventHandler InstallApplication;
        public event EventHandler RegisterApplication;
        public event EventHandler UninstallApplication;
        public event EventHandler UpgradeApplication;

        public ApplicationInfoType InfoType
        {
            get { return infoType; }
            // Each state setter re-runs UpdateView, so this view's buttons and the parent's footer
            // follow every change.
            set { infoType = value; UpdateView(); }
        }

        public Uri ApplicationGuideUri
        {
            get { return applicationGuideUri; }
            set { applicationGuideUri = value; UpdateView(); }
        }

        public string ApplicationName
        {
            get { return labelName.Text; }
            // The name, header and logo setters skip UpdateView because no button depends on them.
            set { labelName.Text = value; }
        }

        public Version ApplicationVersion
        {
            get { return applicationVersion; }
            set { applicationVersion = value; UpdateView(); }
        }

        public string HeaderText
        {
            get { return labelHeader.Text; }
            set { labelHeader.Text = value; }
        }

        public bool IsRegistered
        {
            get { return isRegistered; }
            set { isRegistered = value; UpdateView(); }
        }

        public bool IsUpdateAvailable
        {
            get { return isUpdateAvailable; }
            set { isUpdateAvailable = value; UpdateView(); }
        }

        public bool IsUpgradeAvailable
        {
            get { return isUpgradeAvailable; }
            set { isUpgradeAvailable = value; UpdateView(); }
        }

        public Image Logo
        {
            get { return pictureBoxLogo.Image; }
            set { pictureBoxLogo.Image = value; }
        }

        public bool TaskRunning
        {
            get { return taskRunning; }
            set { taskRunning = value; UpdateView(); }
        }

        public int TrialsRemaining
        {
            get { return trialsRemaining; }
            set { trialsRemaining = value; UpdateView(); }
        }

        public void UpdateApplicationStatus(ICabItem item)
        {
            // Appends the status after the details. The next UpdateView rewrites labelDetails and
            // drops it.
            labelDetails.Text = string.Format("{0}{1}Status: {2}", DetailsText(), Environment.NewLine, item.Status);
        }

        private bool IsInstalled
        {
            get { return infoType == ApplicationInfoType.Installed; }
        }

        private bool CanInstall
        {
            get { return infoType == ApplicationInfoType.Available || infoType == ApplicationInfoType.Uninstalled; }
        }

        private bool CanUpgrade
        {
            get { return infoType == ApplicationInfoType.Upgrade || (IsInstalled && isUpgradeAvailable); }
        }

        public Action Button1Action
        {
            get
            {
                // The order matters: Install wins over Upgrade, and Register is the fallback. For
                // an installed application with an upgrade, button 1 is Upgrade, and Register is
                // reached only by this view's own button.
                if (CanInstall)
                {
                    return () => InstallApplication?.Invoke(this, EventArgs.Empty);
                }

                if (CanUpgrade)
                {
                    return () => UpgradeApplication?.Invoke(this, EventArgs.Empty);
                }

                return () => RegisterApplication?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool Button1Enabled
        {
            // Register counts as enabled only when the application is installed and unregistered,
            // so for any other type the fallback action stays disabled.
            get { return !taskRunning && (CanInstall || CanUpgrade || (IsInstalled && !isRegistered)); }
        }

        public string Button1Text
        {
            get { return CanInstall ? "Install" : CanUpgrade ? "Upgrade" : "Register"; }
        }

        public Action Button2Action { get { return () => UninstallApplication?.Invoke(this, EventArgs.Empty); } }
        public bool Button2Enabled { get { return !taskRunning && IsInstalled; } }
        public string Button2Text { get { return "Uninstall"; } }
        public bool BackButtonVisible { get { return !taskRunning; } }

        private string DetailsText()
        {
            // A null version gives no version line, and the text then starts with a newline.
            string text = applicationVersion != null ? "Version " + applicationVersion : string.Empty;
            if (IsInstalled)
            {
                text += Environment.NewLine + (isRegistered ? "Registered" : string.Format("Not registered ({0} trials remaining)", trialsRemaining));
            }

            if (isUpdateAvailable)
            {
                text += Environment.NewLine + "An update is available.";
            }

            return text;
        }

        private void UpdateView()
        {
            labelDetails.Text = DetailsText();
            buttonInstall.Visible = CanInstall;
            buttonUpgrade.Visible = CanUpgrade;
            // Register and Install share x 20. They never show together, because CanInstall and
            // IsInstalled exclude each other.
            buttonRegister.Visible = IsInstalled;
            buttonUninstall.Visible = IsInstalled;
            buttonGuide.Visible = applicationGuideUri != null;
            // These three depend only on taskRunning. Register also needs the application
            // unregistered, and Guide stays enabled during a task.
            buttonInstall.Enabled = buttonUpgrade.Enabled = buttonUninstall.Enabled = !taskRunning;
            buttonRegister.Enabled = !taskRunning && !isRegistered;
            (Parent as IButtonSupporter)?.UpdateButtons();
        }

        private void ShowGuide()
        {
            // A file URI opens by its local path and anything else by its original text. The
            // quotes keep a path with spaces as one argument.
            string guide = applicationGuideUri.IsAbsoluteUri && applicationGuideUri.IsFile ? applicationGuideUri.LocalPath : applicationGuideUri.OriginalString;
            System.Diagnostics.Process.Start(PdfViewerFilename, "\"" + guide + "\"");
        }

        /// <summary>
        /// Buttons start hidden and UpdateView decides what shows. The bottom anchor keeps them at
        /// y 380 relative to the bottom edge.
        /// </summary>
        private ProlinkButton AddButton(string text, int x, Action action)
        {
            ProlinkButton button = new ProlinkButton();
            button.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            button.Location = new Point(x, 380);
            button.Size = new Size(140, 40);
            button.Text = text;
            button.Visible = false;
            button.Click += (sender, e) => action();
            Controls.Add(button);
            return button;
        }

        private void InitializeComponent()
        {
            pictureBoxLogo = new PictureBox();
            labelHeader = new Label();
            labelName = new Label();
            labelDetails = new Label();
            SuspendLayout();
            labelHeader.Font = new Font("Tahoma", 14F, FontStyle.Bold);
            labelHeader.Location = new Point(20, 10);
            labelHeader.Size = new Size(760, 30);
            pictureBoxLogo.Location = new Point(20, 50);
            pictureBoxLogo.Size = new Size(96, 96);
            pictureBoxLogo.SizeMode = PictureBoxSizeMode.Zoom;
            labelName.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            labelName.Location = new Point(130, 50);
            labelName.Size = new Size(650, 30);
            labelDetails.Location = new Point(130, 90);
            labelDetails.Size = new Size(650, 200);
            Controls.Add(labelHeader);
            Controls.Add(pictureBoxLogo);
            Controls.Add(labelName);
            Controls.Add(labelDetails);
            buttonInstall = AddButton("Install", 20, () => InstallApplication?.Invoke(this, EventArgs.Empty));
            buttonUpgrade = AddButton("Upgrade", 170, () => UpgradeApplication?.Invoke(this, EventArgs.Empty));
            buttonRegister = AddButton("Register", 20, () => RegisterApplication?.Invoke(this, EventArgs.Empty));
            buttonUninstall = AddButton("Uninstall", 320, () => UninstallApplication?.Invoke(this, EventArgs.Empty));
            buttonGuide = AddButton("Guide", 470, ShowGuide);
            Size = new Size(800, 430);
            ResumeLayout(false);
        }
    }
}
