/*
 * Shows a titlebar strip of status icons, a battery gauge, Menu and View Specs buttons and an
 * owner-drawn popup menu, and reports the user's clicks back out as events. Status comes in
 * through property setters; each stores its value and, only when it changed, calls UpdateView,
 * which re-derives every icon, check mark and enabled state from all stored fields at once. Clicks
 * on icons, buttons and menu items go to small handlers that raise the matching public event.
 * Every menu item shares popupMenuItem_DrawItem and popupMenuItem_MeasureItem for its look, and
 * RebuildPopupMenu replaces the item list when troubleshooting tips come or go. The alpha images
 * are loaded in the constructor and released in Dispose, both only when the platform is not
 * Win32NT.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using Dorvodor.CE.Windows.Forms;
using DrawItemState = Dorvodor.CE.Windows.Forms.DrawItemState;
using Dorvodor.IQ.AlphaControls;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Platform;
using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Infrastructure.Entities;
using Dorvodor.Prolink.Main.Views;
using Dorvodor.Prolink.Shell.Dialogs;

namespace Dorvodor.Prolink.Shell.Views
{
    public class TitlebarView : ProlinkView, ITitlebarView
    {
        #region Public Events

        /// <summary>
        /// Events from here through TroubleshootingTipsClicked come from popup menu items. Each is
        /// raised only when it has subscribers, with this view as sender and EventArgs.Empty,
        /// except TroubleshootingTipsClicked, which passes on the menu item's own sender and args.
        /// </summary>
        public event EventHandler AboutClicked;
        public event EventHandler CreateReportClicked;
        public event EventHandler EndSessionClicked;
        public event EventHandler EnglishUnitsClicked;
        public event EventHandler LogoutRepairConnectClicked;
        public event EventHandler MetricUnitsClicked;
        public event EventHandler TroubleshootingTipsClicked;
        
        /// <summary>
        /// These events come from the status icons on the right of the bar and from the View Specs
        /// button, not from the popup menu.
        /// </summary>
        public event EventHandler UpdateAvailableClicked;
        public event EventHandler EthernetStatusClicked;
        public event EventHandler SoftwareRegisteredClicked;
        public event EventHandler WirelessStatusClicked;
        public event EventHandler ViewSpecsClicked;
        public event EventHandler RemoteAccessClicked;
        public event EventHandler CaptivePortalClicked;

        #endregion Public Events

        #region Designer Fields

        /// <summary>
        /// Nothing in InitializeComponent assigns this container, so Dispose disposes it only when
        /// it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private AlphaPictureBox pictureBoxWifiStatus;
        private AlphaPictureBox pictureBoxEthernet;
        private AlphaPictureBox pictureBoxUpdateAvailable;
        private AlphaPictureBox pictureBoxUsb;
        private AlphaPictureBox pictureBoxSoftwareRegistered;
        /// <summary>
        /// Hosts every icon and both buttons, and is docked to fill this 800 x 30 view from (0, 0).
        /// </summary>
        private Titlebar titlebar1;
        private Battery battery1;
        private ProlinkButton buttonViewSpecs;
        private ProlinkButton buttonMenu;
        /// <summary>
        /// Opened under the Menu button. Its item list is set in InitializeComponent and later
        /// replaced as a whole by RebuildPopupMenu.
        /// </summary>
        private PopupMenu popupMenu1;
        private System.Windows.Forms.ImageList imageList1;
        private PopupMenuItem popupMenuItemCreateReport;
        private PopupMenuItem popupMenuItemUnits;
        private PopupMenuItem popupMenuItemEnglish;
        private PopupMenuItem popupMenuItemMetric;
        private PopupMenuItem popupMenuItemEndSession;
        /// <summary>
        /// Recognised as a separator only by its Text "-", which both the draw and measure handlers
        /// test. Localising that text would make it draw as an ordinary item.
        /// </summary>
        private PopupMenuItem popupMenuItemSeparator;
        private PopupMenuItem popupMenuItemAbout;
        /// <summary>
        /// Not added to the menu by InitializeComponent; it appears only after RebuildPopupMenu
        /// runs with troubleshootingTipsAvailable true.
        /// </summary>
        private PopupMenuItem popupMenuItemTroubleshootingTips;
        /// <summary>
        /// Has no click handler; UpdateView picks its image and visibility from connectionType.
        /// </summary>
        private AlphaPictureBox pictureBoxConnectionStatus;
        private AlphaPictureBox pictureBoxRemoteAccess;
        private PopupMenuItem popupMenuItemLogoutRepairConnect;
        private AlphaPictureBox pictureBoxCaptivePortal;

        #endregion Designer Fields

        #region Private Fields

        /// <summary>
        /// Each field below backs a public property and is read by UpdateView. The constructor
        /// never calls UpdateView, so until the first setter sees a change the controls keep their
        /// designer state: icons hidden, Wi-Fi box visible with no image, no unit checked.
        /// </summary>
        private int batteryChargePercent;
        private Dorvodor.IQ.Platform.PowerNotificationMgr.DeviceBatteryStatus batteryStatus = Dorvodor.IQ.Platform.PowerNotificationMgr.DeviceBatteryStatus.Unknown;
        private bool captivePortalDetected = false;
        private ConnectionType connectionType = ConnectionType.None;
        private bool internetConnected = false;
        private bool loggedInRepairConnect = false;
        private Dorvodor.IQ.Platform.PowerNotificationMgr.DevicePowerSource powerSource;
        private bool remoteAccessEnabled = false;
        private bool softwareRegistered = false;
        private bool usbFlashDriveAttached = false;
        private bool updateAvailable = false;
        private bool ethernetConnected = false;
        private bool wirelessConnected = false;
        private SignalQuality wirelessSignalQuality;
        private UnitOfMeasure unitOfMeasure = Dorvodor.IQ.Common.UnitOfMeasure.English;
        /// <summary>
        /// Written only through the write-only TroubleshootingTipsAvailable property and read only
        /// by RebuildPopupMenu.
        /// </summary>
        private bool troubleshootingTipsAvailable;

        // Menu images
        private AlphaImage alphaImageEthernet;
        /// <summary>
        /// All alpha image fields stay null when the platform is Win32NT, because the constructor
        /// loads them only on other platforms.
        /// </summary>
        private AlphaImage alphaImageRegistrations;
        private AlphaImage alphaImageUpdates;
        private AlphaImage alphaImageUsbDrive;
        /// <summary>
        /// Each signal level has an image with Internet and one without; UpdateView picks between
        /// each pair using internetConnected.
        /// </summary>
        private AlphaImage alphaImageWifiExcellent;
        private AlphaImage alphaImageWifiExcellentNoInternet;
        private AlphaImage alphaImageWifiFair;
        private AlphaImage alphaImageWifiFairNoInternet;
        private AlphaImage alphaImageWifiGood;
        private AlphaImage alphaImageWifiGoodNoInternet;
        private AlphaImage alphaImageWifiMissing;
        private AlphaImage alphaImageWifiNone;
        private AlphaImage alphaImageWifiNoneNoInternet;
        private AlphaImage alphaImageWifiPoor;
        private AlphaImage alphaImageWifiPoorNoInternet;
        private AlphaImage alphaImageConnected;
        private AlphaImage alphaImageDisconnected;
        private AlphaImage alphaImageNetSupport;
        /// <summary>
        /// Drawn at the left of any checked menu item, which in practice means the English or
        /// Metric unit entry.
        /// </summary>
        private AlphaImage alphaImageMenuItemCheck;
        private AlphaImage alphaImageGlobe;
        /// <summary>
        /// Built in the constructor with two entries. It stays null on Win32NT, and that turns off
        /// all image drawing in popupMenuItem_DrawItem.
        /// </summary>
        private AlphaImageList alphaImageList ;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Builds the controls, then applies localised resources when the culture is not the
        /// default, then loads images on platforms other than Win32NT. Status controls show real
        /// values only after the first property change triggers UpdateView.
        /// </summary>
        public TitlebarView()
        {
            this.InitializeComponent();

            // The popup menu and its items are not in the Controls collection, so each is passed
            // to UpdateComponentByName with the same name string as its field.
            if (!CustomResourceManager.Instance.IsDefaultCulture)
            {
                CustomResourceManager.Instance.UpdateControls(this);
                CustomResourceManager.Instance.UpdateComponentByName(this, this.popupMenu1, "popupMenu1");
                CustomResourceManager.Instance.UpdateComponentByName(this, popupMenuItemAbout, "popupMenuItemAbout");
                CustomResourceManager.Instance.UpdateComponentByName(this, popupMenuItemTroubleshootingTips, "popupMenuItemTroubleshootingTips");
                CustomResourceManager.Instance.UpdateComponentByName(this, popupMenuItemEndSession, "popupMenuItemEndSession");
                CustomResourceManager.Instance.UpdateComponentByName(this, popupMenuItemEnglish, "popupMenuItemEnglish");
                CustomResourceManager.Instance.UpdateComponentByName(this, popupMenuItemMetric, "popupMenuItemMetric");
                CustomResourceManager.Instance.UpdateComponentByName(this, popupMenuItemCreateReport, "popupMenuItemCreateReport");
                CustomResourceManager.Instance.UpdateComponentByName(this, popupMenuItemSeparator, "popupMenuItemSeparator");
                CustomResourceManager.Instance.UpdateComponentByName(this, popupMenuItemUnits, "popupMenuItemUnits");
            }

            // On Win32NT this block is skipped, so every alpha image field and alphaImageList stay
            // null; Dispose tests the same condition before releasing them.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                this.alphaImageEthernet = AlphaImage.CreateFromResource("Dorvodor.Prolink.Shell.Resources.EthernetConnector_Plug.png");
                this.alphaImageRegistrations = AlphaImage.CreateFromResource("Dorvodor.Prolink.Shell.Resources.New2.png");
                this.alphaImageUpdates = AlphaImage.CreateFromResource("Dorvodor.Prolink.Shell.Resources.Warning_Triangle.png");
                this.alphaImageUsbDrive = AlphaImage.CreateFromResource("Dorvodor.Prolink.Shell.Resources.USBFlashCard.png");
                this.alphaImageWifiExcellent = AlphaImage.CreateFromResource("Dorvodor.Prolink.Shell.Resources.wifi excellent.png");
                this.alphaImageWifiExcellentNoInternet = AlphaImage.CreateFromResource("Dorvodor.Prolink.Shell.Resources.wifi excellent no internet.png");
                this.alphaImageWifiFair = AlphaImage.CreateFromResource("Dorvodor.Prolink.Shell.Resources.wifi fair.png");
                this.alphaImageWifiFairNoInternet = AlphaImage.CreateFromResource("Dorvodor.Prolink.Shell.Resources.wifi fair no internet.png");
                this.alphaImageWifiGood = AlphaImage.CreateFromResource("Dorvodor.Prolink.Shell.Resources.wifi good.png");
                this.alphaImageWifiGoodNoInternet = AlphaImage.CreateFromResource("Dorvodor.Prolink.Shell.Resources.wifi good no internet.png");
                this.alphaImageWifiMissing = AlphaImage.CreateFromResource("Dorvodor.Prolink.Shell.Resources.wifi missing.png");
                this.alphaImageWifiNone = AlphaImage.CreateFromResource("Dorvodor.Prolink.Shell.Resources.wifi none.png");
                this.alphaImageWifiNoneNoInternet = AlphaImage.CreateFromResource("Dorvodor.Prolink.Shell.Resources.wifi none no internet.png");
                this.alphaImageWifiPoor = AlphaImage.CreateFromResource("Dorvodor.Prolink.Shell.Resources.wifi poor.png");
                this.alphaImageWifiPoorNoInternet = AlphaImage.CreateFromResource("Dorvodor.Prolink.Shell.Resources.wifi poor no internet.png");

                this.alphaImageConnected = AlphaImage.CreateFromResource("Dorvodor.Prolink.Shell.Resources.Connected.png");
                this.alphaImageDisconnected = AlphaImage.CreateFromResource("Dorvodor.Prolink.Shell.Resources.Disconnected.png");
                this.alphaImageNetSupport = AlphaImage.CreateFromResource("Dorvodor.Prolink.Shell.Resources.netsupport.png");
                this.alphaImageMenuItemCheck = AlphaImage.CreateFromResource("Dorvodor.Prolink.Shell.Resources.IndicatorRound_Green_Off.png");
                this.alphaImageGlobe = AlphaImage.CreateFromResource("Dorvodor.Prolink.Shell.Resources.Globe1.png");

                // Entries are added as index 0 then index 1, the only two values ImageIndex takes
                // on the menu items.
                this.alphaImageList = new AlphaImageList();
                this.alphaImageList.Images.Add(AlphaImage.CreateFromResource("Dorvodor.Prolink.Shell.Resources.LaserPrinter.png"));
                this.alphaImageList.Images.Add(AlphaImage.CreateFromResource("Dorvodor.Prolink.Shell.Resources.ArrowLeftGreen.png"));

                // These icons never change image, so they are set once here. The Wi-Fi and
                // connection icons change with state and are assigned in UpdateView instead.
                this.pictureBoxEthernet.Image = this.alphaImageEthernet;
                this.pictureBoxCaptivePortal.Image = this.alphaImageGlobe;
                this.pictureBoxRemoteAccess.Image = this.alphaImageNetSupport;
                this.pictureBoxSoftwareRegistered.Image = this.alphaImageRegistrations;
                this.pictureBoxUpdateAvailable.Image = this.alphaImageUpdates;
                this.pictureBoxUsb.Image = this.alphaImageUsbDrive;
            }
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// Like every setter below except TroubleshootingTipsAvailable, this one stores the value
        /// and calls UpdateView only when it differs, so repeated equal updates cause no redraw. No
        /// clamping happens here; a value such as 150 reaches battery1.LifePercent unchanged.
        /// </summary>
        public int BatteryChargePercent
        {
            get
            {
                return this.batteryChargePercent;
            }
            set
            {
                if (this.batteryChargePercent != value)
                {
                    this.batteryChargePercent = value;
                    UpdateView();
                }
            }
        }

        public Dorvodor.IQ.Platform.PowerNotificationMgr.DeviceBatteryStatus BatteryStatus
        {
            get
            {
                return this.batteryStatus;
            }
            set
            {
                if (this.batteryStatus != value)
                {
                    this.batteryStatus = value;
                    UpdateView();
                }
            }
        }

        public bool CaptivePortalDetected
        {
            get
            {
                return this.captivePortalDetected;
            }

            set
            {
                if (this.captivePortalDetected != value)
                {
                    this.captivePortalDetected = value;
                    UpdateView();
                }
            }
        }

        /// <summary>
        /// Drives both the connection icon and whether the Menu and View Specs buttons are visible.
        /// </summary>
        public ConnectionType ConnectionType
        {
            get
            {
                return this.connectionType;
            }
            set
            {
                if (this.connectionType != value)
                {
                    this.connectionType = value;
                    UpdateView();
                }
            }
        }

        /// <summary>
        /// Only chooses the with-Internet or no-Internet Wi-Fi image, so it has a visible effect
        /// only while WirelessConnected is true.
        /// </summary>
        public bool InternetConnected
        {
            get
            {
                return this.internetConnected;
            }
            set
            {
                if (this.internetConnected != value)
                {
                    this.internetConnected = value;
                    UpdateView();
                }
            }
        }

        /// <summary>
        /// Controls whether the Logout Repair-Connect item is enabled; a disabled item is drawn in
        /// gray and never highlighted.
        /// </summary>
        public bool LoggedInRepairConnect
        {
            get
            {
                return loggedInRepairConnect;
            }
            set
            {
                if (loggedInRepairConnect != value)
                {
                    this.loggedInRepairConnect = value;
                    UpdateView();
                }
            }
        }

        public Dorvodor.IQ.Platform.PowerNotificationMgr.DevicePowerSource PowerSource
        {
            get
            {
                return this.powerSource;
            }
            set
            {
                if (this.powerSource != value)
                {
                    this.powerSource = value;
                    UpdateView();
                }
            }
        }

        public bool RemoteAccessEnabled
        {
            get
            {
                return remoteAccessEnabled;
            }
            set
            {
                if (remoteAccessEnabled != value)
                {
                    remoteAccessEnabled = value;
                    UpdateView();
                }
            }
        }

        public bool SoftwareRegistered
        {
            get
            {
                return softwareRegistered;
            }
            set
            {
                if (softwareRegistered != value)
                {
                    softwareRegistered = value;
                    UpdateView();
                }
            }
        }

        /// <summary>
        /// Write-only. A change alters which items the menu holds rather than how they look, so it
        /// calls RebuildPopupMenu instead of UpdateView.
        /// </summary>
        public bool TroubleshootingTipsAvailable
        {
            set
            {
                if (this.troubleshootingTipsAvailable != value)
                {
                    this.troubleshootingTipsAvailable = value;
                    RebuildPopupMenu();
                }
            }
        }

        public bool UsbFlashDriveAttached
        {
            get
            {
                return usbFlashDriveAttached;
            }
            set
            {
                if (usbFlashDriveAttached != value)
                {
                    usbFlashDriveAttached = value;
                    UpdateView();
                }
            }
        }

        public bool UpdateAvailable
        {
            get
            {
                return updateAvailable;
            }
            set
            {
                if (updateAvailable != value)
                {
                    updateAvailable = value;
                    UpdateView();
                }
            }
        }


        public bool EthernetConnected
        {
            get
            {
                return ethernetConnected;
            }
            set
            {
                if (ethernetConnected != value)
                {
                    ethernetConnected = value;
                    UpdateView();
                }
            }
        }

        public bool WirelessConnected
        {
            get
            {
                return wirelessConnected;
            }
            set
            {
                if (wirelessConnected != value)
                {
                    wirelessConnected = value;
                    UpdateView();
                }
            }
        }

        /// <summary>
        /// Read by UpdateView only while WirelessConnected is true; otherwise the missing-Wi-Fi
        /// image is shown whatever the quality.
        /// </summary>
        public SignalQuality WirelessSignalQuality
        {
            get
            {
                return wirelessSignalQuality;
            }
            set
            {
                if (wirelessSignalQuality != value)
                {
                    wirelessSignalQuality = value;
                    UpdateView();
                }
            }
        }

        /// <summary>
        /// UpdateView turns this into the check marks on the English and Metric items.
        /// </summary>
        public UnitOfMeasure UnitOfMeasure
        {
            get
            {
                return this.unitOfMeasure;
            }
            set
            {
                if (this.unitOfMeasure != value)
                {
                    this.unitOfMeasure = value;
                    UpdateView();
                }
            }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Shows the list in a modal form; ShowDialog blocks until the user closes it, and the
        /// using block disposes the form afterwards.
        /// </summary>
        public void ShowRegisteredApplications(IList<Dorvodor.IQ.Platform.ActivationCodeDecoder.VehicleApplication> applications)
        {
            using (RegisteredApplicationsForm registeredApplicationsForm = new RegisteredApplicationsForm())
            {
                registeredApplicationsForm.DisplayedApplications = applications;
                registeredApplicationsForm.ShowDialog();
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Releases the alpha images, then the designer container, then calls the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Uses the same platform test as the constructor, so these Dispose calls only run when
            // the fields were actually loaded.
            if (disposing && Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                // release gdi handle
                alphaImageConnected.Dispose();
                alphaImageDisconnected.Dispose();
                alphaImageEthernet.Dispose();
                alphaImageGlobe.Dispose();
                alphaImageRegistrations.Dispose();
                alphaImageUpdates.Dispose();
                alphaImageUsbDrive.Dispose();
                alphaImageWifiExcellent.Dispose();
                alphaImageWifiFair.Dispose();
                alphaImageWifiGood.Dispose();
                alphaImageWifiMissing.Dispose();
                alphaImageWifiNone.Dispose();
                alphaImageWifiPoor.Dispose();
                alphaImageNetSupport.Dispose();
                alphaImageMenuItemCheck.Dispose();
            }
            if (disposing && components != null)
                ((System.IDisposable)(this.components)).Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout of a 800 x 30 bar. The 24 x 24 icons sit at y = 2 and are anchored
        /// right, 30 px apart from x = 500 to 710, with the battery at 740. Menu and View Specs
        /// start hidden at the left. The initial menu list omits the troubleshooting item.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TitlebarView));
            this.titlebar1 = new Titlebar();
            this.pictureBoxCaptivePortal = new AlphaPictureBox();
            this.pictureBoxRemoteAccess = new AlphaPictureBox();
            this.pictureBoxConnectionStatus = new AlphaPictureBox();
            this.buttonViewSpecs = new ProlinkButton();
            this.buttonMenu = new ProlinkButton();
            this.battery1 = new Battery();
            this.pictureBoxSoftwareRegistered = new AlphaPictureBox();
            this.pictureBoxWifiStatus = new AlphaPictureBox();
            this.pictureBoxUsb = new AlphaPictureBox();
            this.pictureBoxEthernet = new AlphaPictureBox();
            this.pictureBoxUpdateAvailable = new AlphaPictureBox();
            this.popupMenu1 = new PopupMenu();
            this.imageList1 = new System.Windows.Forms.ImageList();
            this.popupMenuItemCreateReport = new PopupMenuItem();
            this.popupMenuItemUnits = new PopupMenuItem();
            this.popupMenuItemEnglish = new PopupMenuItem();
            this.popupMenuItemMetric = new PopupMenuItem();
            this.popupMenuItemLogoutRepairConnect = new PopupMenuItem();
            this.popupMenuItemEndSession = new PopupMenuItem();
            this.popupMenuItemSeparator = new PopupMenuItem();
            this.popupMenuItemAbout = new PopupMenuItem();
            this.popupMenuItemTroubleshootingTips = new PopupMenuItem();
            this.titlebar1.SuspendLayout();
            this.SuspendLayout();
            // 
            // titlebar1
            // 
            this.titlebar1.Controls.Add(this.pictureBoxCaptivePortal);
            this.titlebar1.Controls.Add(this.pictureBoxRemoteAccess);
            this.titlebar1.Controls.Add(this.pictureBoxConnectionStatus);
            this.titlebar1.Controls.Add(this.buttonViewSpecs);
            this.titlebar1.Controls.Add(this.buttonMenu);
            this.titlebar1.Controls.Add(this.battery1);
            this.titlebar1.Controls.Add(this.pictureBoxSoftwareRegistered);
            this.titlebar1.Controls.Add(this.pictureBoxWifiStatus);
            this.titlebar1.Controls.Add(this.pictureBoxUsb);
            this.titlebar1.Controls.Add(this.pictureBoxEthernet);
            this.titlebar1.Controls.Add(this.pictureBoxUpdateAvailable);
            this.titlebar1.Dock = DockStyle.Fill;
            this.titlebar1.Location = new Point(0, 0);
            this.titlebar1.Name = "titlebar1";
            this.titlebar1.Size = new Size(800, 30);
            // 
            // pictureBoxCaptivePortal
            // 
            this.pictureBoxCaptivePortal.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.pictureBoxCaptivePortal.Location = new Point(500, 2);
            this.pictureBoxCaptivePortal.Name = "pictureBoxCaptivePortal";
            this.pictureBoxCaptivePortal.Size = new Size(24, 24);
            this.pictureBoxCaptivePortal.Visible = false;
            this.pictureBoxCaptivePortal.Click += new EventHandler(this.pictureBoxCaptivePortal_Click);
            // 
            // pictureBoxRemoteAccess
            // 
            this.pictureBoxRemoteAccess.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.pictureBoxRemoteAccess.Location = new Point(530, 2);
            this.pictureBoxRemoteAccess.Name = "pictureBoxRemoteAccess";
            this.pictureBoxRemoteAccess.Size = new Size(24, 24);
            this.pictureBoxRemoteAccess.Visible = false;
            this.pictureBoxRemoteAccess.Click += new EventHandler(this.pictureBoxRemoteAccess_Click);
            // 
            // pictureBoxConnectionStatus
            // 
            this.pictureBoxConnectionStatus.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.pictureBoxConnectionStatus.Location = new Point(560, 2);
            this.pictureBoxConnectionStatus.Name = "pictureBoxConnectionStatus";
            this.pictureBoxConnectionStatus.Size = new Size(24, 24);
            this.pictureBoxConnectionStatus.Visible = false;
            // 
            // buttonViewSpecs
            // 
            this.buttonViewSpecs.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.buttonViewSpecs.Location = new Point(129, 2);
            this.buttonViewSpecs.Name = "buttonViewSpecs";
            this.buttonViewSpecs.Size = new Size(120, 24);
            this.buttonViewSpecs.TabIndex = 1;
            this.buttonViewSpecs.Text = "View Specs";
            this.buttonViewSpecs.Visible = false;
            this.buttonViewSpecs.Click += new EventHandler(this.buttonViewSpecs_Click);
            // 
            // buttonMenu
            // 
            this.buttonMenu.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            this.buttonMenu.Location = new Point(3, 2);
            this.buttonMenu.Name = "buttonMenu";
            this.buttonMenu.Size = new Size(120, 24);
            this.buttonMenu.TabIndex = 0;
            this.buttonMenu.Text = "Menu";
            this.buttonMenu.Visible = false;
            this.buttonMenu.Click += new EventHandler(this.buttonMenu_Click);
            // 
            // battery1
            // 
            this.battery1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.battery1.Location = new Point(740, 2);
            this.battery1.Name = "battery1";
            this.battery1.Size = new Size(48, 24);
            // 
            // pictureBoxSoftwareRegistered
            // 
            this.pictureBoxSoftwareRegistered.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.pictureBoxSoftwareRegistered.Location = new Point(590, 2);
            this.pictureBoxSoftwareRegistered.Name = "pictureBoxSoftwareRegistered";
            this.pictureBoxSoftwareRegistered.Size = new Size(24, 24);
            this.pictureBoxSoftwareRegistered.Visible = false;
            this.pictureBoxSoftwareRegistered.Click += new EventHandler(this.pictureBoxSoftwareRegistered_Click);
            // 
            // pictureBoxWifiStatus
            // 
            this.pictureBoxWifiStatus.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.pictureBoxWifiStatus.Location = new Point(710, 2);
            this.pictureBoxWifiStatus.Name = "pictureBoxWifiStatus";
            this.pictureBoxWifiStatus.Size = new Size(24, 24);
            this.pictureBoxWifiStatus.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pictureBoxWifiStatus.Click += new EventHandler(this.pictureBoxWifiStatus_Click);
            // 
            // pictureBoxUsb
            // 
            this.pictureBoxUsb.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.pictureBoxUsb.Location = new Point(620, 2);
            this.pictureBoxUsb.Name = "pictureBoxUsb";
            this.pictureBoxUsb.Size = new Size(24, 24);
            this.pictureBoxUsb.Visible = false;
            // 
            // pictureBoxEthernet
            // 
            this.pictureBoxEthernet.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.pictureBoxEthernet.Location = new Point(680, 2);
            this.pictureBoxEthernet.Name = "pictureBoxEthernet";
            this.pictureBoxEthernet.Size = new Size(24, 24);
            this.pictureBoxEthernet.Visible = false;
            this.pictureBoxEthernet.Click += new EventHandler(this.pictureBoxEthernet_Click);
            // 
            // pictureBoxUpdateAvailable
            // 
            this.pictureBoxUpdateAvailable.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.pictureBoxUpdateAvailable.Location = new Point(650, 2);
            this.pictureBoxUpdateAvailable.Name = "pictureBoxUpdateAvailable";
            this.pictureBoxUpdateAvailable.Size = new Size(24, 24);
            this.pictureBoxUpdateAvailable.Visible = false;
            this.pictureBoxUpdateAvailable.Click += new EventHandler(this.pictureBoxUpdateAvailable_Click);
            // 
            // popupMenu1
            // 
            this.popupMenu1.ImageList = this.imageList1;
            this.popupMenu1.PopupMenuItems.Add(this.popupMenuItemCreateReport);
            this.popupMenu1.PopupMenuItems.Add(this.popupMenuItemUnits);
            this.popupMenu1.PopupMenuItems.Add(this.popupMenuItemLogoutRepairConnect);
            this.popupMenu1.PopupMenuItems.Add(this.popupMenuItemEndSession);
            this.popupMenu1.PopupMenuItems.Add(this.popupMenuItemSeparator);
            this.popupMenu1.PopupMenuItems.Add(this.popupMenuItemAbout);
            // 
            // imageList1
            // 
            this.imageList1.ImageSize = new Size(32, 32);
            this.imageList1.Images.Clear();
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
            // 
            // popupMenuItemCreateReport
            // 
            this.popupMenuItemCreateReport.Font = new Font("Tahoma", 18F, FontStyle.Regular);
            this.popupMenuItemCreateReport.ImageIndex = 0;
            this.popupMenuItemCreateReport.OwnerDraw = true;
            this.popupMenuItemCreateReport.Text = "Create Report";
            this.popupMenuItemCreateReport.DrawItem += new Dorvodor.CE.Windows.Forms.DrawItemEventHandler(this.popupMenuItem_DrawItem);
            this.popupMenuItemCreateReport.Click += new EventHandler(this.popupMenuItemCreateReport_Click);
            this.popupMenuItemCreateReport.MeasureItem += new Dorvodor.CE.Windows.Forms.MeasureItemEventHandler(this.popupMenuItem_MeasureItem);
            // 
            // popupMenuItemUnits
            // 
            this.popupMenuItemUnits.Font = new Font("Tahoma", 18F, FontStyle.Regular);
            this.popupMenuItemUnits.OwnerDraw = true;
            this.popupMenuItemUnits.PopupMenuItems.Add(this.popupMenuItemEnglish);
            this.popupMenuItemUnits.PopupMenuItems.Add(this.popupMenuItemMetric);
            this.popupMenuItemUnits.Text = "Units";
            this.popupMenuItemUnits.DrawItem += new Dorvodor.CE.Windows.Forms.DrawItemEventHandler(this.popupMenuItem_DrawItem);
            this.popupMenuItemUnits.MeasureItem += new Dorvodor.CE.Windows.Forms.MeasureItemEventHandler(this.popupMenuItem_MeasureItem);
            // 
            // popupMenuItemEnglish
            // 
            this.popupMenuItemEnglish.Font = new Font("Tahoma", 18F, FontStyle.Regular);
            this.popupMenuItemEnglish.OwnerDraw = true;
            this.popupMenuItemEnglish.Text = "English";
            this.popupMenuItemEnglish.DrawItem += new Dorvodor.CE.Windows.Forms.DrawItemEventHandler(this.popupMenuItem_DrawItem);
            this.popupMenuItemEnglish.Click += new EventHandler(this.popupMenuItemEnglish_Click);
            this.popupMenuItemEnglish.MeasureItem += new Dorvodor.CE.Windows.Forms.MeasureItemEventHandler(this.popupMenuItem_MeasureItem);
            // 
            // popupMenuItemMetric
            // 
            this.popupMenuItemMetric.Font = new Font("Tahoma", 18F, FontStyle.Regular);
            this.popupMenuItemMetric.OwnerDraw = true;
            this.popupMenuItemMetric.Text = "Metric";
            this.popupMenuItemMetric.DrawItem += new Dorvodor.CE.Windows.Forms.DrawItemEventHandler(this.popupMenuItem_DrawItem);
            this.popupMenuItemMetric.Click += new EventHandler(this.popupMenuItemMetric_Click);
            this.popupMenuItemMetric.MeasureItem += new Dorvodor.CE.Windows.Forms.MeasureItemEventHandler(this.popupMenuItem_MeasureItem);
            // 
            // popupMenuItemLogoutRepairConnect
            // 
            this.popupMenuItemLogoutRepairConnect.Font = new Font("Tahoma", 18F, FontStyle.Regular);
            this.popupMenuItemLogoutRepairConnect.OwnerDraw = true;
            this.popupMenuItemLogoutRepairConnect.Text = "Logout Repair-Connect";
            this.popupMenuItemLogoutRepairConnect.DrawItem += new Dorvodor.CE.Windows.Forms.DrawItemEventHandler(this.popupMenuItem_DrawItem);
            this.popupMenuItemLogoutRepairConnect.Click += new EventHandler(this.popupMenuItemLogoutRepairConnect_Click);
            this.popupMenuItemLogoutRepairConnect.MeasureItem += new Dorvodor.CE.Windows.Forms.MeasureItemEventHandler(this.popupMenuItem_MeasureItem);
            // 
            // popupMenuItemEndSession
            // 
            this.popupMenuItemEndSession.Font = new Font("Tahoma", 18F, FontStyle.Regular);
            this.popupMenuItemEndSession.ImageIndex = 1;
            this.popupMenuItemEndSession.OwnerDraw = true;
            this.popupMenuItemEndSession.Text = "End Session";
            this.popupMenuItemEndSession.DrawItem += new Dorvodor.CE.Windows.Forms.DrawItemEventHandler(this.popupMenuItem_DrawItem);
            this.popupMenuItemEndSession.Click += new EventHandler(this.popupMenuItemEndSession_Click);
            this.popupMenuItemEndSession.MeasureItem += new Dorvodor.CE.Windows.Forms.MeasureItemEventHandler(this.popupMenuItem_MeasureItem);
            // 
            // popupMenuItemSeparator
            // 
            this.popupMenuItemSeparator.Font = new Font("Tahoma", 18F, FontStyle.Regular);
            this.popupMenuItemSeparator.ImageIndex = 1;
            this.popupMenuItemSeparator.OwnerDraw = true;
            this.popupMenuItemSeparator.Text = "-";
            this.popupMenuItemSeparator.DrawItem += new Dorvodor.CE.Windows.Forms.DrawItemEventHandler(this.popupMenuItem_DrawItem);
            this.popupMenuItemSeparator.MeasureItem += new Dorvodor.CE.Windows.Forms.MeasureItemEventHandler(this.popupMenuItem_MeasureItem);
            // 
            // popupMenuItemAbout
            // 
            this.popupMenuItemAbout.Font = new Font("Tahoma", 18F, FontStyle.Regular);
            this.popupMenuItemAbout.OwnerDraw = true;
            this.popupMenuItemAbout.Text = "About";
            this.popupMenuItemAbout.DrawItem += new Dorvodor.CE.Windows.Forms.DrawItemEventHandler(this.popupMenuItem_DrawItem);
            this.popupMenuItemAbout.Click += new EventHandler(this.popupMenuItemAbout_Click);
            this.popupMenuItemAbout.MeasureItem += new Dorvodor.CE.Windows.Forms.MeasureItemEventHandler(this.popupMenuItem_MeasureItem);
            // 
            // popupMenuItemTroubleshootingTips
            // 
            this.popupMenuItemTroubleshootingTips.Font = new Font("Tahoma", 18F, FontStyle.Regular);
            this.popupMenuItemTroubleshootingTips.OwnerDraw = true;
            this.popupMenuItemTroubleshootingTips.Text = "View Troubleshooting Tips";
            this.popupMenuItemTroubleshootingTips.DrawItem += new Dorvodor.CE.Windows.Forms.DrawItemEventHandler(this.popupMenuItem_DrawItem);
            this.popupMenuItemTroubleshootingTips.Click += new EventHandler(this.popupMenuItemTroubleshootingTips_Click);
            this.popupMenuItemTroubleshootingTips.MeasureItem += new Dorvodor.CE.Windows.Forms.MeasureItemEventHandler(this.popupMenuItem_MeasureItem);
            // 
            // TitlebarView
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.titlebar1);
            this.Name = "TitlebarView";
            this.Size = new Size(800, 30);
            this.titlebar1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Rebuilds the item list in a fixed order, putting Troubleshooting Tips second, after
        /// Create Report, when available. The same item objects are re-added, so their handlers,
        /// checks and enabled states carry over.
        /// </summary>
        private void RebuildPopupMenu()
        {
            this.popupMenu1.PopupMenuItems.Clear();
            this.popupMenu1.PopupMenuItems.Add(this.popupMenuItemCreateReport);
            if ( this.troubleshootingTipsAvailable)
            {
                this.popupMenu1.PopupMenuItems.Add(this.popupMenuItemTroubleshootingTips);
            }
            this.popupMenu1.PopupMenuItems.Add(this.popupMenuItemUnits);
            this.popupMenu1.PopupMenuItems.Add(this.popupMenuItemLogoutRepairConnect);
            this.popupMenu1.PopupMenuItems.Add(this.popupMenuItemEndSession);
            this.popupMenu1.PopupMenuItems.Add(this.popupMenuItemSeparator);
            this.popupMenu1.PopupMenuItems.Add(this.popupMenuItemAbout);
        }

        /// <summary>
        /// Recomputes every status control from all fields, whichever one changed, so the order of
        /// property sets never matters. It finishes with Update so the changes are painted at once.
        /// </summary>
        private void UpdateView()
        {
            // Bluetooth shows the Connected image and USB the Disconnected image; None and
            // Simulator hide the icon. Any other value leaves the icon as it was.
            switch (this.connectionType)
            {
                case ConnectionType.Bluetooth:
                    pictureBoxConnectionStatus.Image = alphaImageConnected;
                    pictureBoxConnectionStatus.Visible = true;
                    break;
                case ConnectionType.None:
                    pictureBoxConnectionStatus.Visible = false;
                    break;
                case ConnectionType.Simulator:
                    pictureBoxConnectionStatus.Visible = false;
                    break;
                case ConnectionType.USB:
                    pictureBoxConnectionStatus.Image = alphaImageDisconnected;
                    pictureBoxConnectionStatus.Visible = true;
                    break;
            }

            // Both buttons show only while connected over Bluetooth; for example, USB hides them
            // both.
            this.buttonMenu.Visible = this.connectionType == ConnectionType.Bluetooth;
            this.buttonViewSpecs.Visible = this.connectionType == ConnectionType.Bluetooth;


            // Exactly one unit item is checked when the unit is English or Metric; any other value
            // clears both.
            this.popupMenuItemEnglish.Checked = this.unitOfMeasure == UnitOfMeasure.English;
            this.popupMenuItemMetric.Checked = this.unitOfMeasure == UnitOfMeasure.Metric;

            popupMenuItemLogoutRepairConnect.Enabled = loggedInRepairConnect;

            // The battery control gets all three values on every call, even when only an unrelated
            // field changed.
            this.battery1.LifePercent = batteryChargePercent;
            this.battery1.PowerSource = powerSource;
            this.battery1.BatteryStatus = batteryStatus;

            pictureBoxUsb.Visible = usbFlashDriveAttached;
            pictureBoxEthernet.Visible = ethernetConnected;

            // Disconnected always shows the missing image. When connected, the quality picks the
            // level and internetConnected picks the variant; for example, Normal3 without Internet
            // gives the good no-Internet image. A quality not listed keeps the previous image.
            if (wirelessConnected)
            {
                switch (wirelessSignalQuality)
                {
                    case SignalQuality.Weak0:
                        this.pictureBoxWifiStatus.Image = internetConnected ? alphaImageWifiNone : alphaImageWifiNoneNoInternet;
                        break;
                    case SignalQuality.Normal1:
                        this.pictureBoxWifiStatus.Image = internetConnected ? alphaImageWifiPoor : alphaImageWifiPoorNoInternet;
                        break;
                    case SignalQuality.Normal2:
                        this.pictureBoxWifiStatus.Image = internetConnected ? alphaImageWifiFair : alphaImageWifiFairNoInternet;
                        break;
                    case SignalQuality.Normal3:
                        this.pictureBoxWifiStatus.Image = internetConnected ? alphaImageWifiGood : alphaImageWifiGoodNoInternet;
                        break;
                    case SignalQuality.Normal4:
                        this.pictureBoxWifiStatus.Image = internetConnected ? alphaImageWifiExcellent : alphaImageWifiExcellentNoInternet;
                        break;
                }
            }
            else
            {
                this.pictureBoxWifiStatus.Image = alphaImageWifiMissing;
            }

            this.pictureBoxUpdateAvailable.Visible = updateAvailable;
            this.pictureBoxSoftwareRegistered.Visible = softwareRegistered;

            this.pictureBoxRemoteAccess.Visible = remoteAccessEnabled;

            this.pictureBoxCaptivePortal.Visible = captivePortalDetected;

            // Forces an immediate repaint of any areas invalidated by the changes above.
            this.Update();
        }

        /// <summary>
        /// Left and Bottom are in titlebar1's coordinates. titlebar1 fills this view from (0, 0),
        /// so they match this view's own coordinates and place the menu 1 px below the button's
        /// left edge.
        /// </summary>
        private void buttonMenu_Click(object sender, EventArgs e)
        {
            this.popupMenu1.Show(new Point(this.buttonMenu.Left, this.buttonMenu.Bottom + 1));
        }

        private void buttonViewSpecs_Click(object sender, EventArgs e)
        {
            if (this.ViewSpecsClicked != null)
                this.ViewSpecsClicked(this, EventArgs.Empty);
        }

        private void pictureBoxSoftwareRegistered_Click(object sender, EventArgs e)
        {
            if (this.SoftwareRegisteredClicked != null)
                this.SoftwareRegisteredClicked(this, EventArgs.Empty);
        }

        private void pictureBoxUpdateAvailable_Click(object sender, EventArgs e)
        {
            if (this.UpdateAvailableClicked != null)
                this.UpdateAvailableClicked(this, EventArgs.Empty);
        }

        private void pictureBoxEthernet_Click(object sender, EventArgs e)
        {
            if (this.EthernetStatusClicked != null)
                this.EthernetStatusClicked(this, EventArgs.Empty);
        }

        private void pictureBoxCaptivePortal_Click(object sender, EventArgs e)
        {
            if (this.CaptivePortalClicked != null)
                this.CaptivePortalClicked(this, EventArgs.Empty);
        }

        private void pictureBoxRemoteAccess_Click(object sender, EventArgs e)
        {
            if (this.RemoteAccessClicked != null)
                this.RemoteAccessClicked(this, EventArgs.Empty);
        }

        private void pictureBoxWifiStatus_Click(object sender, EventArgs e)
        {
            if (this.WirelessStatusClicked != null)
                this.WirelessStatusClicked(this, EventArgs.Empty);
        }

        private void popupMenuItemAbout_Click(object sender, EventArgs e)
        {
            if (this.AboutClicked != null)
                this.AboutClicked(this, EventArgs.Empty);
        }

        private void popupMenuItemEndSession_Click(object sender, EventArgs e)
        {
            if (this.EndSessionClicked != null)
                this.EndSessionClicked(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raises the event first, then moves the check locally without changing unitOfMeasure. A
        /// later UpdateView restores the checks from that field unless the UnitOfMeasure property
        /// is set as well.
        /// </summary>
        private void popupMenuItemEnglish_Click(object sender, EventArgs e)
        {
            if (this.EnglishUnitsClicked != null)
                this.EnglishUnitsClicked(this, EventArgs.Empty);

            this.popupMenuItemEnglish.Checked = true;
            this.popupMenuItemMetric.Checked = false;
        }

        private void popupMenuItemLogoutRepairConnect_Click(object sender, EventArgs e)
        {
            if (LogoutRepairConnectClicked != null)
                LogoutRepairConnectClicked(this, EventArgs.Empty);
        }

        /// <summary>
        /// Mirror of the English handler: the check moves here, but unitOfMeasure stays unchanged
        /// until the property is set.
        /// </summary>
        private void popupMenuItemMetric_Click(object sender, EventArgs e)
        {
            if (this.MetricUnitsClicked != null)
                this.MetricUnitsClicked(this, EventArgs.Empty);

            this.popupMenuItemEnglish.Checked = false;
            this.popupMenuItemMetric.Checked = true;
        }

        private void popupMenuItemCreateReport_Click(object sender, EventArgs e)
        {
            if (this.CreateReportClicked != null)
                this.CreateReportClicked(this, EventArgs.Empty);
        }

        /// <summary>
        /// Unlike the other handlers, this forwards the clicked menu item as sender and its
        /// original args instead of this and EventArgs.Empty.
        /// </summary>
        private void popupMenuItemTroubleshootingTips_Click(object sender, EventArgs e)
        {
            if (this.TroubleshootingTipsClicked != null)
                this.TroubleshootingTipsClicked(sender, e);
        }

        /// <summary>
        /// Shared owner-draw handler for every menu item. It paints a white background, then a
        /// highlight, then either a separator line or the check, icon, text and submenu arrow. Its
        /// positions assume the 36 px item height and 36 px icon column set in
        /// popupMenuItem_MeasureItem.
        /// </summary>
        private void popupMenuItem_DrawItem(object sender, Dorvodor.CE.Windows.Forms.DrawItemEventArgs e)
        {
            PopupMenuItem item = (PopupMenuItem)sender;

            // The highlight, text color and arrow color all depend on this one flag.
            bool selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
            // Same text test as in popupMenuItem_MeasureItem, so a separator is both measured and
            // drawn differently.
            bool separator = item.Text == "-";

            e.DrawBackground(Color.White);

            // Only enabled, selected, non-separator items get the highlight, inset by 1 px on each
            // side; for example, 200 x 36 bounds give a 198 x 34 fill.
            if (item.Enabled)
            {
                if (selected && !separator)
                {
                    Rectangle backColorRect = e.Bounds;
                    backColorRect.Inflate(-1, -1);
                    using (Brush brush = new SolidBrush(ProlinkColors.Highlight))
                    {
                        e.Graphics.FillRectangle(brush, backColorRect);
                    }
                }
            }

            // Gray for disabled items, the highlight text color for selected enabled items, the
            // menu text color otherwise. The separator line always uses the menu text color.
            Color textColor = SystemColors.MenuText;
            if (!item.Enabled)
            {
                textColor = SystemColors.GrayText;
            }
            else
            {
                if (selected)
                {
                    textColor = ProlinkColors.HighlightText;
                }
            }

            if (separator)
            {
                using (Pen separatorPen = new Pen(SystemColors.MenuText))
                {
                    // The line sits at the vertical middle, for example Top 72 and Height 36 give
                    // y = 90. It starts at the fixed x = 46, not offset by Bounds.Left, and ends
                    // 11 px short of the right edge.
                    int separatorY = e.Bounds.Top + e.Bounds.Height / 2;
                    e.Graphics.DrawLine(separatorPen, 46, separatorY, e.Bounds.Right - 11, separatorY);
                }
            }
            else
            {
                // The ImageList only gates drawing; the pictures come from alphaImageList, whose
                // order must match the ImageIndex values set on the items (0 for Create Report, 1
                // for End Session and the separator). Both alpha images exist only on WinCE.
                if (item.PopupMenu.ImageList != null && this.alphaImageList != null)
                {
                    // The check image is drawn at its own size, 12 px in and 10 px down from the
                    // item's corner, before any item icon.
                    if (item.Checked)
                    {
                        alphaImageMenuItemCheck.Draw(e.Graphics, new Rectangle(e.Bounds.Left + 12, e.Bounds.Top + 10, alphaImageMenuItemCheck.Width, alphaImageMenuItemCheck.Height));
                    }

                    // Images are vertically centred 4 px from the left; for example, a 32 px image
                    // in a 36 px row lands at Top + 2.
                    if (item.ImageIndex > -1)
                    {
                        // alphaImageList holds two images, so ImageIndex must be 0 or 1.
                        AlphaImage image = alphaImageList.Images[item.ImageIndex];
                        image.Draw(e.Graphics, new Rectangle(e.Bounds.Left + 4, e.Bounds.Top + ((e.Bounds.Height - image.Height) / 2), image.Width, image.Height));
                    }
                }

                // The text starts after the 36 px icon column plus a 10 px gap and is vertically
                // centred; for example, 29 px text in a 36 px row starts at Top + 3.
                Size textSize = Dorvodor.CE.Windows.Forms.TextRenderer.MeasureText(e.Graphics, item.Text, item.Font);
                int textX = e.Bounds.Left + 36 + 10;
                int textY = e.Bounds.Top + ((e.Bounds.Height - textSize.Height) / 2);
                using (SolidBrush brush = new SolidBrush(textColor))
                {
                    e.Graphics.DrawString(item.Text, item.Font, brush, textX, textY);
                }

                if (item.PopupMenuItems.Count > 0)
                {
                    int arrowY = e.Bounds.Top + ((e.Bounds.Height - 9)/2) - 1;
                    using (Pen pen = new Pen(textColor))
                    {
                        e.Graphics.DrawLine(pen, e.Bounds.Right - 11, arrowY + 0, e.Bounds.Right - 11, arrowY + 8);
                        e.Graphics.DrawLine(pen, e.Bounds.Right - 10, arrowY + 1, e.Bounds.Right - 10, arrowY + 7);
                        e.Graphics.DrawLine(pen, e.Bounds.Right - 9, arrowY + 2, e.Bounds.Right - 9, arrowY + 6);
                        e.Graphics.DrawLine(pen, e.Bounds.Right - 8, arrowY + 3, e.Bounds.Right - 8, arrowY + 5);
                        e.Graphics.DrawLine(pen, e.Bounds.Right - 8, arrowY + 4, e.Bounds.Right - 7, arrowY + 4);
                    }
                }
            }
        }

        /// <summary>
        /// Items other than the separator get a fixed 36 px height and a width of the 36 px icon
        /// column plus the text width plus 40 px, leaving room for the arrow; for example, 120 px
        /// text gives 196. The separator keeps the menu's default size.
        /// </summary>
        private void popupMenuItem_MeasureItem(object sender, Dorvodor.CE.Windows.Forms.MeasureItemEventArgs e)
        {
            PopupMenuItem item = (PopupMenuItem)sender;
            if (item.Text != "-")
            {
                Size textSize = Dorvodor.CE.Windows.Forms.TextRenderer.MeasureText(e.Graphics, item.Text, item.Font);
                e.ItemHeight = 36;
                e.ItemWidth = 36 + textSize.Width + 40;
            }
        }
        #endregion Private Methods
    }
}
