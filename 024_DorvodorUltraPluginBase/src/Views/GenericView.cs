/*
 * Base view for test screens. It turns its start and quit button clicks into events, shows warning
 * and HTML message boxes and a busy dialog, and prints either the screen or a datapoint list.
 * Printing hands a callback to PrintReportService: PrintText stores either a bitmap captured from
 * the panel or a browser control, and GetReport builds the report from whichever is set, then adds
 * vehicle and owner data from the injected services. PrintDataPointReport sets printInProgress and
 * raises PrintBegun; its report takes rows from the overridable GetPrintDataPoints, and
 * EndPrintJob clears the flag and raises PrintComplete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Infrastructure.Services;

using Dorvodor.IQ.TouchControls;

using Dorvodor.CE;
using Dorvodor.CE.Drawing;

using Dorvodor.IQ.Common;
using Dorvodor.IQ.Xvds;
using Dorvodor.IQ.Reporting;
using Dorvodor.IQ.SimpleHtml;
using Dorvodor.IQ.SimpleHtml.Helpers;


using Dorvodor.Presenter.Plugin.Base;
using Dorvodor.Presenter.Plugin.Base.Views;
using Dorvodor.Ultra.Plugin.Base.Reports;

using System.Drawing;
using DialogResult = System.Windows.Forms.DialogResult;

using Dorvodor.Prolink.Infrastructure.Entities;

namespace Dorvodor.Ultra.Plugin.Base.Views
{
    public partial class GenericView : GuiExtensionView, IGenericView
    {
        /// <summary>
        /// Virtual hook for derived views; the base view does nothing here.
        /// </summary>
        public virtual void  InitializeLineControls()
        {
             // nothing to do in the generic view.
        }

        public void ProcessLineControls()
        {
            // nothing to do for the generic view line controls.
        }

        /// <summary>
        /// Raised from the button click handlers below, with the clicked button as sender.
        /// </summary>
        public event EventHandler StartTestButtonClicked;
        public event EventHandler QuitTestButtonClicked;
        /// <summary>
        /// Raised only through OnShowInfoText and OnShowAssociatedParameters, which are protected
        /// for derived views.
        /// </summary>
        public event EventHandler ShowInfoText;
        public event EventHandler ShowAssociatedParameters;

        /// <summary>
        /// PrintBegun fires from PrintDataPointReport with null args; PrintComplete fires from
        /// EndPrintJob, once per print that set printInProgress.
        /// </summary>
        public event EventHandler PrintBegun;
        public event EventHandler PrintComplete;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Screen capture written by PrintText() and read by GetReport when no browser is set.
        /// </summary>
        private Bitmap bitmap;
        /// <summary>
        /// Set by PrintDataPointReport and cleared by EndPrintJob, which checks it so PrintComplete
        /// is raised at most once per started print.
        /// </summary>
        protected bool printInProgress = false;

        public bool IsStart { get; set; }

        public GenericView()
        {
            InitializeComponent();
        }

        [ServiceDependency]
        private ITaskDialogService TaskDialogService { get; set; }

        [ServiceDependency]
        protected IPrintReportService PrintReportService { get; set; }

        /// <summary>
        /// GetReport and GetDataPointReport read the vehicle id, vehicle info datapoints and VIN
        /// from this service.
        /// </summary>
        [ServiceDependency]
        protected IModuleService ModuleService { get; set; }

        [ServiceDependency]
        protected IOwnerSettings OwnerSettings { get; set; }

        /// <summary>
        /// Returns the DialogResult as an int so callers of the interface need no WinForms types;
        /// this overload always shows an OK button with a warning icon.
        /// </summary>
        public int ShowMessage(string text)
        {
            DialogResult result = DialogResult.OK;

            result = MessageBoxEx.Show(text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return (int)result;
        }

        protected void OnShowAssociatedParameters()
        {
            if (ShowAssociatedParameters != null)
            {
                ShowAssociatedParameters(this, EventArgs.Empty);
            }
        }

        protected void OnShowInfoText()
        {
            if (ShowInfoText != null)
            {
                ShowInfoText(this, EventArgs.Empty);
            }
        }

        public int ShowMessage(string text, int buttons, int icon)
        {
            DialogResult result = DialogResult.OK;

            // buttons and icon are cast straight to MessageBoxButtons and MessageBoxIcon, so
            // callers pass the numeric values of those enums.
            result = MessageBoxEx.Show(text, (MessageBoxButtons)buttons, (MessageBoxIcon)icon);
            return (int)result;
        }

        public int ShowMessage(string text, string caption, int buttons, int icon)
        {
            // No reason to override caption as we don't use it
            return ShowMessage(text, buttons, icon);
        }

        public DialogResult ShowHTMLMessage(string cautionText, string caption)
        {
            DialogResult result = DialogResult.OK;

            // A null or empty text shows nothing and returns OK, as if the message had been
            // confirmed.
            if (!String.IsNullOrEmpty(cautionText))
            {
                HtmlMessageBox box = new HtmlMessageBox();
                box.Buttons = MessageBoxButtons.OKCancel;
                box.FooterBackColor = Color.Yellow;
                box.HeaderBackColor = Color.Black;
                box.HeaderFont = new Font("Tahoma", 28, FontStyle.Regular);
                box.HeaderForeColor = Color.Yellow;
                box.HeaderText = caption;
                box.Html = cautionText;
                box.Icon = MessageBoxIcon.Warning;
                box.Size = new Size(706, 504);
                // ShowDialog blocks until the user picks OK or Cancel; the box is disposed right
                // after, and its result is returned.
                result = box.ShowDialog();
                box.Dispose();
            }

            return result;
        }

        public virtual void PutScreenToAcceptUserInput()
        {
            // Start and quit are enabled opposite to each other: before a test only start is
            // usable, during one only quit.
            buttonStartTest.Enabled = !IsStart;
            buttonQuitTest.Enabled = IsStart;
        }

        public string TestName
        {
            get { return specialTestPanel1.Text; }
            set { specialTestPanel1.Text = value; }
        }

        public bool StartButtonEnabled
        {
            get
            {
                return buttonStartTest.Enabled;
            }
            set
            {
                buttonStartTest.Enabled = value;
            }
        }

        public bool QuitButtonEnabled
        {
            get
            {
                return buttonQuitTest.Enabled;
            }
            set
            {
                buttonQuitTest.Enabled = value;
            }
        }

        public void HideBusyMessage()
        {
            TaskDialogService.Hide();
        }

        public void ShowBusyMessage(string message)
        {
            TaskDialogService.Show(message);
        }

        /// <summary>
        /// Re-raises the click as QuitTestButtonClicked with the button as sender; derived views
        /// can override it to add behaviour.
        /// </summary>
        protected virtual void buttonQuitTest_Click(object sender, EventArgs e)
        {
            if (QuitTestButtonClicked != null)
            {
                QuitTestButtonClicked(sender, e);
            }
        }

        protected virtual void buttonStartTest_Click(object sender, EventArgs e)
        {
            if (StartTestButtonClicked != null)
            {
                StartTestButtonClicked(sender, e);
            }

        }

        public string StartButtonText
        {
            set
            {
                buttonStartTest.Text = value;
            }
            get
            {
                return buttonStartTest.Text;
            }
        }

        public string QuitButtonText
        {
            set
            {
                buttonQuitTest.Text = value;
            }

            get
            {
                return buttonQuitTest.Text;
            }
        }

        /// <summary>
        /// This method is just to save the current screen to the printer. It is not
        /// possible to do scalable vector graphics output on that device so we are
        /// restricted to printing bitmaps or text only
        /// </summary>
        public void PrintText()
        {
            // Create a bitmap the size of the screen
            bitmap = new Bitmap(specialTestPanel1.Width, specialTestPanel1.Height);

            // Create a new Graphics object from the image
            Graphics gDest = Graphics.FromImage(bitmap);

            // Map the point on the form to a location on the graphics object
            Point ptSource = specialTestPanel1.PointToScreen(new Point(0, 0));

            // Copy from the screen into the bitmap
            GraphicsEx.CopyFromScreen(gDest, ptSource.X, ptSource.Y, 0, 0, bitmap.Size);

            // The capture above copies the panel's on-screen pixels, so anything covering the
            // panel at that moment is captured too; printing to file is allowed, and the default
            // name is the test name plus the name from PrintCommon.
            PrintReportOptions options = new PrintReportOptions()
            {
                AllowPrintToFile = true,
                OriginAtMargins = true,
                DefaultFilename = this.TestName + " " + Dorvodor.Prolink.Common.PrintCommon.GetFileName()
            };

            // Characters that are not allowed in file names are stripped: a test named "Fuel/Air:
            // Check" gives "FuelAir Check", followed by the generated part.
            options.DefaultFilename = options.DefaultFilename
                .Replace("\\", "")
                .Replace("/", "")
                .Replace("*", "")
                .Replace(":", "")
                .Replace("<", "")
                .Replace(">", "")
                .Replace("?", "")
                .Replace("|", "");

            // GetReport is passed as a callback rather than called here, so the bitmap field must
            // stay set until the service calls it.
            PrintReportService.Start(GetReport, options);

        }

        public void PrintText(Dorvodor.IQ.SimpleHtml.SimpleBrowser browserControl)
        {
           PrintReportOptions options = new PrintReportOptions()
            {
                AllowPrintToFile = true,
                OriginAtMargins = true,
                DefaultFilename = this.TestName + " " + PrintCommon.GetFileName()
            };


            // Storing the browser makes GetReport build from it instead of the bitmap; this class
            // never resets the field, so later prints keep using the browser.
            simpleBrowser = browserControl;
            PrintReportService.Start(GetReport, options);
        }

        public void PrintDataPointReport()
        {
            // Marks a datapoint print as running; the protected EndPrintJob clears the flag when
            // the job is finished.
            printInProgress = true;

            // Invoke the PrintBegun event
            if (PrintBegun != null)
            {
                PrintBegun(this, null);
            }

            PrintReportOptions options = new PrintReportOptions()
            {
                AllowPrintToFile = true,
                OriginAtMargins = true,
                DefaultFilename = this.TestName + " " + PrintCommon.GetFileName()
            };

            options.DefaultFilename = options.DefaultFilename
                .Replace("\\", "")
                .Replace("/", "")
                .Replace("*", "")
                .Replace(":", "")
                .Replace("<", "")
                .Replace(">", "")
                .Replace("?", "")
                .Replace("|", "");

            // The rows come from GetPrintDataPoints at the time the service calls
            // GetDataPointReport.
            PrintReportService.Start(GetDataPointReport, options);
        }

        public bool InfoButtonVisible
        {
            get
            {
                return Info.Visible;
            }

            set
            {
                Info.Visible = value;
            }
        }

        public bool BackButtonEnabled { get; set; }
        
        protected IReport GetReport()
        {
            DefaultReport report = null;
            // The report is used right after Invoke returns, so the action must have run by then;
            // a non-null simpleBrowser always wins over the bitmap, whichever overload started the
            // print.
            RootWorkItem.Invoke(new Action(() =>
            {
            if (simpleBrowser != null)
            {
                report = new DefaultReport(simpleBrowser, this.TestName);

            }
            else
            {
                report = new DefaultReport(bitmap, this.TestName);
            }
            }));
            report.VehicleId = ModuleService.VehicleId;
            report.VehicleInfo = ModuleService.GetVehicleInfoDatapoints();
            report.Vin = ModuleService.Vin;
            report.Owner = OwnerSettings.Owner;

            return report;
        }

        protected IReport GetDataPointReport()
        {
            // Sets the same vehicle and owner fields as GetReport, but builds the report directly
            // on the calling thread from GetPrintDataPoints.
            return new DataPointReport(GetPrintDataPoints())
            {
                VehicleId = ModuleService.VehicleId,
                VehicleInfo = ModuleService.GetVehicleInfoDatapoints(),
                Vin = ModuleService.Vin,
                Owner = OwnerSettings.Owner
            };
        }

        /// <summary>
        /// Derived views override this to choose what is printed; the base version returns an empty
        /// list, so the report has no rows.
        /// </summary>
        public virtual IList<Datapoint> GetPrintDataPoints()
        {
            return new List<Datapoint>();
        }

        protected void EndPrintJob()
        {
            // Does nothing unless a datapoint print was started, so repeated calls raise
            // PrintComplete only once.
            if (printInProgress)
            {
                printInProgress = false;
                // Invoke the PrintComplete event
                if (PrintComplete != null)
                {
                    PrintComplete(this, new EventArgs());
                }

            }
        }

        /// <summary>
        /// Explicit interface member that forwards to Control.Invoke, which runs the delegate on
        /// the control's UI thread and returns its result.
        /// </summary>
        object IGenericView.Invoke(Delegate method)
        {
            return base.Invoke(method);
        }

        #region IGenericView Members

        /// <summary>
        /// Set by PrintText(SimpleBrowser) and read by GetReport.
        /// </summary>
        public SimpleBrowser simpleBrowser { get; set; }

        #endregion
    }
}
