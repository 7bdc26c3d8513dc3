/*
 * Hosts a diagnostic test plugin. It takes text commands from the host module. On a start command
 * it reads the test datapoint's reference attributes, shows HTML caution boxes from disk, builds
 * the test through virtual hooks, and starts a precondition monitor. That monitor's in-range and
 * out-of-range events move the UI to and from a condition view. Conditions gathered by the
 * AddPrecondition overloads feed the monitor, and the view, presenter and service are registered
 * in RootWorkItem under fixed keys that the start, stop and event methods all look up. Several
 * fields are static, so their state is shared by every instance.
 */
namespace Dorvodor.Ultra.Plugin.Base
{
    using Dorvodor.IQ.PluginSupport;
    using Dorvodor.IQ.Xvds;
    using Dorvodor.Presenter.Plugin.Base;
    using Dorvodor.Presenter.Plugin.Base.Model;
    using Dorvodor.Presenter.Plugin.Base.Presenters;
    using Dorvodor.Presenter.Plugin.Base.Services;
    using Dorvodor.Presenter.Plugin.Base.Views;
    using Dorvodor.Ultra.Plugin.Base.Views;
    using Dorvodor.Prolink.Controls;
    using Dorvodor.Prolink.Infrastructure.Services;
    using OpenNETCF.IoC;
    using OpenNETCF.IoC.UI;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using DialogResult = System.Windows.Forms.DialogResult;

    public class CommonRoot : IGuiExtension, IDisposable
    {
        public string htmlCautionText = string.Empty;
        public bool initialized = false;
        /// <summary>
        /// Static, so the control id from the latest start command is shared by every instance
        /// until the next start command replaces it.
        /// </summary>
        public static int pluginControlId = 0;
        public List<ConditionalValue> Preconditions = new List<ConditionalValue>();
        public IGenericPresenter presenter = null;
        public Datapoint mainTestDatapoint = null;
        /// <summary>
        /// Both flags are static and are also reset by ResetPreconditionService.
        /// hidePreconditionService suppresses the out-of-range navigation, and showingPreconditions
        /// records that the condition view has been pushed, so it is navigated to once and back
        /// once.
        /// </summary>
        public static bool hidePreconditionService = false;
        /// <summary>
        /// Static; CreateTest receives this value after GetTestID has run, so a GetTestID override
        /// that sets it decides which test id CreateTest gets.
        /// </summary>
        public static uint testId = 0;
        public static bool showingPreconditions = false;
        /// <summary>
        /// Filled from the DefaultEnumId reference attribute; stays empty when that key is absent.
        /// </summary>
        public string defaultEnumId = string.Empty;
        public readonly string rootPath = Dorvodor.IQ.Common.Paths.RootDirectory;
        /// <summary>
        /// Static; ParseMessageLocally forwards messages here only when no presenter is set, and
        /// Dispose removes it from the RootWorkItem services.
        /// </summary>
        public static IGenericWorkflow workflow = null;
        private static string htmlInfoText = string.Empty;
        private static List<Datapoint> associatedParameterDatapoints = new List<Datapoint>();

        public static string HtmlInfoText
        {
            get
            {
                return htmlInfoText;
            }
            set
            {
                htmlInfoText = value;
            }
        }

        /// <summary>
        /// Static and replaced on every start command with whatever
        /// SetupAssociatedParameterDatapoints returns, which is null unless a subclass overrides
        /// it.
        /// </summary>
        public static List<Datapoint> AssociatedParameterDatapoints
        {
            get
            {
                return associatedParameterDatapoints;
            }
            set
            {
                associatedParameterDatapoints = value;
            }
        }

        public Dorvodor.IQ.Xvds.Module Module { get; set; }

        public Control Parent { get; set; }

        /// <summary>
        /// XvdsClient splits the message into fields, and the first field is the numeric command.
        /// Start, end and caution commands are handled here. The message then goes on to
        /// ParseMessageLocally, except when the start is refused or the command is a caution
        /// request. Any exception, such as a non-numeric field or a start command with fewer than
        /// three fields, is shown in the crash report dialog instead of propagating.
        /// </summary>
        public void ParseMessage(string message)
        {
            if (!this.initialized)
            {
                this.initialized = true;
            }
            if (!string.IsNullOrEmpty(message))
            {
                string[] strArray1 = XvdsClient.SplitXvdsMessage(message);
                if ((strArray1.Length == 0) || string.IsNullOrEmpty(strArray1[0]))
                {
                    return;
                }
                try
                {
                    switch (int.Parse(strArray1[0]))
                    {
                        case (int)TestCommand.StartTest:
                            // In a start command, field 1 is the control id and field 2 the
                            // datapoint udi. Later fields are left to the GetTestID and
                            // GetAssociatedCategoryId overrides, which receive the whole array.
                            pluginControlId = int.Parse(strArray1[1]);
                            uint udi = uint.Parse(strArray1[2]);
                            this.GetTestID(ref strArray1);
                            this.mainTestDatapoint = this.Module.CreateDatapoint(udi);
                            // Reading attributes shows the caution boxes and runs
                            // SetPreconditions, so it must come before the precondition service is
                            // built from the Preconditions list.
                            bool isSpeedLockedDatapointFound = this.ReadAttributes(this.mainTestDatapoint);
                            // A cancelled caution box ends the start here: the host is told to
                            // close the test, and the message is not forwarded.
                            if (!isSpeedLockedDatapointFound)
                            {
                                string navigationCommand = string.Format("{0:d}", TestCommand.CloseSafetyLockTest);
                                this.Module.SendMessageResponse(0, navigationCommand);
                                return;
                            }
                            int categoryId = this.GetAssociatedCategoryId(pluginControlId, ref strArray1);
                            AssociatedParameterDatapoints = this.SetupAssociatedParameterDatapoints(pluginControlId, categoryId);
                            this.CreateTest(this.Module, pluginControlId, testId);
                            this.LaunchPreconditionService(this.mainTestDatapoint);
                            break;
                        case (int)TestCommand.EndTest:
                            // The close reply carries a trailing § separator; after it is sent,
                            // the message still falls through to ParseMessageLocally.
                            string closeCommand = string.Format("{0:d}§", TestCommand.CloseYardControlTest);
                            this.Module.SendMessageResponse(0, closeCommand);
                            break;
                        case (int)TestCommand.ShowCautionDialog:
                            this.HandleShowCautionDialogCommand(strArray1);
                            // Caution requests are answered with "0" and return early, so the
                            // presenter and workflow never see them.
                            this.Module.SendMessageResponse(0, "0");
                            return;
                    }
                    this.ParseMessageLocally(message);
                }
                catch (Exception ex)
                {
                    ICrashReportDialogService crashReportService = RootWorkItem.Services.Get<ICrashReportDialogService>();
                    if (crashReportService != null)
                    {
                        crashReportService.ShowDialog(ex);
                    }
                }
            }
        }

        /// <summary>
        /// The presenter takes priority over the workflow; if neither is set, the message is
        /// dropped.
        /// </summary>
        public void ParseMessageLocally(string message)
        {
            if (this.presenter != null)
            {
                this.presenter.ParseMessage(message);
            }
            else if (workflow != null)
            {
                workflow.ParseMessage(message);
            }
        }

        /// <summary>
        /// Restarts the monitor, then titles the new condition view with the datapoint's long
        /// description; the title is set through RootWorkItem.Invoke because the view is a control.
        /// </summary>
        public void LaunchPreconditionService(Datapoint dp)
        {
            this.StartPreconditionService();
            ConditionView preconditionView = RootWorkItem.SmartParts.Get<ConditionView>("view:conditionview");
            if (preconditionView != null)
            {
                dp.UpdateDescriptions();
                RootWorkItem.Invoke(new Action(() => preconditionView.TestName = dp.LongDescription));
            }
        }

        /// <summary>
        /// Hooks for subclasses. Each base version does nothing or returns 0 or null, so a plain
        /// CommonRoot starts a test with no test id change, no category, no associated datapoints
        /// and no preconditions.
        /// </summary>
        public virtual void GetTestID(ref string[] fields)
        {
        }

        public virtual int GetAssociatedCategoryId(int controlId, ref string[] fields)
        {
            return 0;
        }

        public virtual List<Datapoint> SetupAssociatedParameterDatapoints(int controlId, int assocCatId)
        {
            return null;
        }

        public virtual void CreateTest(Dorvodor.IQ.Xvds.Module module, int controlId, uint testId)
        {
        }

        public virtual void HandleShowCautionDialogCommand(string[] fields)
        {
        }

        public virtual void SetPreconditions(string preconditions)
        {
        }

        /// <summary>
        /// ReferenceUrl holds §-separated key=value pairs, for example
        /// CautionBoxHeader=Warning;Note§CautionBox=brake;gear§DefaultEnumId=3. Empty pieces,
        /// pieces that don't split into exactly two parts, and unknown keys are skipped. The header
        /// is captured when CautionBox is reached, so CautionBoxHeader only applies if it comes
        /// earlier in the string. Returns true when the string is empty or has no CautionBox key;
        /// otherwise returns the result of the last CautionBox entry.
        /// </summary>
        public bool ReadAttributes(Datapoint dp)
        {
            dp.UpdateAttributes(DatapointAttributes.ReferenceData);
            string attributesString = dp.ReferenceUrl;
            if (string.IsNullOrEmpty(attributesString))
            {
                return true;
            }
            string[] splitAttributesString = attributesString.Split(new char[] { '§' });
            string cautionBoxHeader = "Caution";
            bool isSpeedLockedDatapointFound = true;
            foreach (string attrib in splitAttributesString)
            {
                if (!string.IsNullOrEmpty(attrib))
                {
                    string[] keyValueSplitString = attrib.Split(new char[] { '=' });
                    if (keyValueSplitString.Length == 2)
                    {
                        string key = keyValueSplitString[0];
                        string val = keyValueSplitString[1];
                        switch (key)
                        {
                            case "CautionBoxHeader":
                                cautionBoxHeader = val;
                                break;
                            case "CautionBox":
                                isSpeedLockedDatapointFound = this.SetCautionBox(val, cautionBoxHeader);
                                break;
                            case "Preconditions":
                                this.SetPreconditions(val);
                                break;
                            case "InfoText":
                                this.GetInfoTextForTest(val);
                                break;
                            case "DefaultEnumId":
                                this.defaultEnumId = val;
                                break;
                        }
                    }
                }
            }
            return isSpeedLockedDatapointFound;
        }

        /// <summary>
        /// Builds the path from the module id padded to six digits. Module 42 with resource Brake
        /// gives rootPath\Dorvodor\xvds\OEM\cc000042\InfoText\Brake.html, while modules 6, 7 and
        /// 100 prefix the name, giving ...\cc000006\InfoText\InfoBrake.html. An empty resource name
        /// leaves HtmlInfoText unchanged, and a missing file sets it to empty.
        /// </summary>
        public void GetInfoTextForTest(string infoTextResourceString)
        {
            if (!string.IsNullOrEmpty(infoTextResourceString))
            {
                string xvdsOem = string.Format("cc{0:d6}", this.Module.ModuleId);
                string path = this.rootPath + @"\Dorvodor\xvds\OEM\" + xvdsOem + @"\InfoText\";
                if ((((xvdsOem.ToLower() == "cc000006") || (xvdsOem.ToLower() == "cc000007")) || (xvdsOem.ToLower() == "cc000100")))
                {
                    path = path + "Info";
                }
                path = path + infoTextResourceString + ".html";
                CommonRoot.HtmlInfoText = this.ReadSupplementalHtmlFile(path);
            }
        }
        /// <summary>
        /// Reads the file as ASCII. If opening fails, a message dialog names the path and an empty
        /// string is returned, so callers treat a missing file as having no content.
        /// </summary>
        public string ReadSupplementalHtmlFile(string path)
        {
            StreamReader sr = null;
            string htmlText = string.Empty;
            try
            {
                sr = new StreamReader(File.OpenRead(path), Encoding.ASCII);
            }
            catch (Exception)
            {
                string message = string.Format("The file {0} is missing or corrupt.\r\nPlease contact customer support.", path);
                // Breaks the message at character 44; the fixed text around the path always keeps
                // the message longer than that.
                message = message.Insert(44, "\r\n");
                IMessageDialogService messageDialogService = RootWorkItem.Services.Get<IMessageDialogService>();
                if (messageDialogService != null)
                {
                    messageDialogService.ShowDialog(message);
                }
            }
            if (sr == null)
            {
                htmlText = string.Empty;
            }
            else
            {
                // The using block closes the reader and its stream after the read.
                using (sr)
                {
                    htmlText = sr.ReadToEnd();
                }
            }
            return htmlText;
        }

        /// <summary>
        /// Names and headers are ';'-separated and paired by index, and a name without a header
        /// gets "Caution". With val a;b and headers X, file a shows as X with OK and Cancel, and
        /// file b as Caution with OK only. Files that can't be read are skipped, so if the first
        /// file is missing, no box offers Cancel. Returns false as soon as any box closes without
        /// OK, and true otherwise.
        /// </summary>
        public bool SetCautionBox(string val, string headerValues)
        {
            bool isSpeedLockedDatapointFound = true;
            string[] splitHtmlNames = val.Split(new char[] { ';' });
            string[] splitHeaderStrings = headerValues.Split(new char[] { ';' });
            for (int i = 0; i < splitHtmlNames.Length; i++)
            {
                // Same path rule as GetInfoTextForTest, but with the WarningScreens folder and the
                // Caution prefix for modules 6, 7 and 100.
                string xvdsOem = string.Format("cc{0:d6}", this.Module.ModuleId);
                string path = this.rootPath + @"\Dorvodor\xvds\OEM\" + xvdsOem + @"\WarningScreens\";
                if ((((xvdsOem.ToLower() == "cc000006") || (xvdsOem.ToLower() == "cc000007")) || (xvdsOem.ToLower() == "cc000100")))
                {
                    path = path + "Caution";
                }
                path = path + splitHtmlNames[i] + ".html";
                string caption = (splitHeaderStrings.Length < (i + 1)) ? "Caution" : splitHeaderStrings[i];
                string html = this.ReadSupplementalHtmlFile(path);
                if (!string.IsNullOrEmpty(html))
                {
                    MessageBoxButtons buttons = (i == 0) ? MessageBoxButtons.OKCancel : MessageBoxButtons.OK;
                    if (!this.ShowHtmlMessageBox(html, caption, buttons))
                    {
                        return false;
                    }
                }
            }
            return isSpeedLockedDatapointFound;
        }

        /// <summary>
        /// Shows a modal HTML box with a yellow-on-black header and a yellow footer, then disposes
        /// it; returns true only when the result is OK.
        /// </summary>
        public bool ShowHtmlMessageBox(string html, string caption, MessageBoxButtons buttons)
        {
            HtmlMessageBox messageBox = new HtmlMessageBox();
            messageBox.Buttons = buttons;
            messageBox.FooterBackColor = Color.Yellow;
            messageBox.HeaderBackColor = Color.Black;
            messageBox.HeaderFont = new Font("Tahoma", 28f, FontStyle.Regular);
            messageBox.HeaderForeColor = Color.Yellow;
            messageBox.HeaderText = caption;
            messageBox.Html = html;
            messageBox.Icon = MessageBoxIcon.Exclamation;
            bool canProceed = messageBox.ShowDialog() == DialogResult.OK;
            messageBox.Dispose();
            return canProceed;
        }

        /// <summary>
        /// Overloads taking a Udi cast it to int, and single-value overloads pass the same value
        /// for both unit systems.
        /// </summary>
        public void AddPrecondition(Dorvodor.IQ.Xvds.Udi udi, TriggerType trigger, string val)
        {
            this.AddPrecondition((int)udi, trigger, val, val);
        }

        public void AddPrecondition(Dorvodor.IQ.Xvds.Udi udi, TriggerType trigger, string englishValue, string metricValue)
        {
            this.AddPrecondition((int)udi, trigger, englishValue, metricValue);
        }

        public void AddPrecondition(int udi, TriggerType trigger, string val)
        {
            this.AddPrecondition(udi, trigger, val, val);
        }

        /// <summary>
        /// Picks the English or metric value from the module's unit type; an udi the module has no
        /// datapoint for is skipped without error.
        /// </summary>
        public void AddPrecondition(int udi, TriggerType trigger, string englishValue, string metricValue)
        {
            Datapoint dp = this.Module.GetDatapoint(udi);
            if (dp != null)
            {
                this.AddPrecondition(dp, trigger, (this.Module.UnitType == UnitType.English) ? englishValue : metricValue);
            }
        }

        /// <summary>
        /// Refreshes the datapoint's descriptions and value range before wrapping it, so the stored
        /// condition carries both. Duplicate datapoints are not checked.
        /// </summary>
        public void AddPrecondition(Datapoint dp, TriggerType trigger, string val)
        {
            dp.UpdateDescriptions();
            dp.UpdateAttributes(DatapointAttributes.ValueRange);
            this.Preconditions.Add(new ConditionalValue(dp, trigger, val));
        }

        public void AddPrecondition(Dorvodor.IQ.Xvds.Udi udi, TriggerType trigger, List<string> val)
        {
            this.AddPrecondition((int)udi, trigger, val);
        }

        public void AddPrecondition(int udi, TriggerType trigger, List<string> val)
        {
            Datapoint dp = this.Module.GetDatapoint(udi);
            if (dp != null)
            {
                this.AddPrecondition(dp, trigger, val);
            }
        }

        /// <summary>
        /// List form for conditions with several values; it does the same refresh as the
        /// single-value form.
        /// </summary>
        public void AddPrecondition(Datapoint dp, TriggerType trigger, List<string> val)
        {
            dp.UpdateDescriptions();
            dp.UpdateAttributes(DatapointAttributes.ValueRange);
            this.Preconditions.Add(new ConditionalValue(dp, trigger, val));
        }

        /// <summary>
        /// Stops any previous monitor first, so the view, presenter and service keys are free
        /// before new ones are added. The service is built from the current Preconditions list, so
        /// conditions added after this call are not seen until a restart or a
        /// ResetPreconditionService call.
        /// </summary>
        public void StartPreconditionService()
        {
            this.StopPreconditionService();
            CommonRoot.hidePreconditionService = false;
            CommonRoot.showingPreconditions = false;
            ConditionView preconditionView = RootWorkItem.SmartParts.AddNew<ConditionView>("view:conditionview");
            // The condition view is hosted in Parent only when Parent implements IWorkspace;
            // otherwise Workspace is null.
            preconditionView.Workspace = this.Parent as IWorkspace;
            ConditionViewPresenter preconditionViewPresenter = new ConditionViewPresenter(this.Module, preconditionView);
            RootWorkItem.Items.Add(preconditionViewPresenter, "presenter:conditionview");
            PreconditionService preconditionService = new PreconditionService(this.Module, this.Preconditions);
            preconditionService.PreconditionOutOfRange += new EventHandler<GenericEventArgs<List<ConditionalValue>>>(this.PreconditionService_PreconditionsOutOfRange);
            preconditionService.PreconditionsInRange += new EventHandler(this.PreconditionService_PreconditionsInRange);
            preconditionService.Start();
            RootWorkItem.Services.Add(preconditionService);
        }

        /// <summary>
        /// Each item is removed only if it is present, so this can run when nothing was started; it
        /// also clears both display flags.
        /// </summary>
        public void StopPreconditionService()
        {
            PreconditionService preconditionService = RootWorkItem.Services.Get<PreconditionService>();
            if (preconditionService != null)
            {
                RootWorkItem.Services.Remove(preconditionService);
            }
            ConditionViewPresenter preconditionViewPresenter = RootWorkItem.Items.Get<ConditionViewPresenter>("presenter:conditionview");
            if (preconditionViewPresenter != null)
            {
                RootWorkItem.Items.Remove(preconditionViewPresenter);
            }
            ConditionView preconditionView = RootWorkItem.SmartParts.Get<ConditionView>("view:conditionview");
            if (preconditionView != null)
            {
                Dorvodor.Presenter.Plugin.Base.Utility.CloseView(preconditionView);
            }
            CommonRoot.hidePreconditionService = false;
            CommonRoot.showingPreconditions = false;
        }

        /// <summary>
        /// Acts only while the module's status is not Connected and the monitor isn't hidden. The
        /// presenter's list is refreshed on every event. Navigation to the condition view and its
        /// title update happen only on the first event, until showingPreconditions is cleared.
        /// </summary>
        public void PreconditionService_PreconditionsOutOfRange(object sender, GenericEventArgs<List<ConditionalValue>> e)
        {
            if ((this.Module.ConnectionStatus != ConnectionStatus.Connected) && !CommonRoot.hidePreconditionService)
            {
                ConditionViewPresenter preconditionViewPresenter = RootWorkItem.Items.Get<ConditionViewPresenter>("presenter:conditionview");
                if (preconditionViewPresenter != null)
                {
                    preconditionViewPresenter.ConditionalValues = e.Value;
                }
                if (!CommonRoot.showingPreconditions)
                {
                    RootWorkItem.Invoke(new Action(() => ApplicationController.NavigateTo("view:conditionview", e.Value)));
                    ConditionView view = RootWorkItem.SmartParts.Get<ConditionView>("view:conditionview");
                    if ((view != null) && (this.mainTestDatapoint != null))
                    {
                        RootWorkItem.Invoke(new Action(() => view.TestName = this.mainTestDatapoint.LongDescription));
                    }
                    CommonRoot.showingPreconditions = true;
                }
            }
        }

        /// <summary>
        /// Empties the displayed list, and navigates back only if the condition view was pushed, so
        /// repeated in-range events don't pop other views.
        /// </summary>
        public void PreconditionService_PreconditionsInRange(object sender, EventArgs e)
        {
            ConditionViewPresenter preconditionViewPresenter = RootWorkItem.Items.Get<ConditionViewPresenter>("presenter:conditionview");
            if (preconditionViewPresenter != null)
            {
                preconditionViewPresenter.ConditionalValues = new List<ConditionalValue>();
            }
            if (CommonRoot.showingPreconditions)
            {
                RootWorkItem.Invoke(new Action(() => ApplicationController.NavigateBack()));
                CommonRoot.showingPreconditions = false;
            }
        }

        /// <summary>
        /// Static: swaps the running service's conditions and clears both flags without recreating
        /// the view; when no service is registered, only the flags change.
        /// </summary>
        public static void ResetPreconditionService(List<ConditionalValue> newPreconditions)
        {
            CommonRoot.hidePreconditionService = false;
            CommonRoot.showingPreconditions = false;
            PreconditionService preconditionService = RootWorkItem.Services.Get<PreconditionService>();
            if (preconditionService != null)
            {
                preconditionService.ResetPreconditionDatapoints(newPreconditions);
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Clears static state shared by every instance and unregisters the presenter and workflow.
        /// It stops the monitor on the UI thread through RootWorkItem.Invoke and closes the first
        /// info view and associated-parameter view found. Failures go to the crash report dialog
        /// instead of propagating out of Dispose.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    HtmlInfoText = string.Empty;
                    if (AssociatedParameterDatapoints != null && AssociatedParameterDatapoints.Count > 0)
                    {
                        AssociatedParameterDatapoints.Clear();
                        AssociatedParameterDatapoints = null;
                    }
                    if (this.presenter != null)
                    {
                        RootWorkItem.Items.Remove(this.presenter);
                        this.presenter = null;
                    }
                    if (workflow != null)
                    {
                        RootWorkItem.Services.Remove(workflow);
                        workflow = null;
                    }
                    RootWorkItem.Invoke(new Action(() => StopPreconditionService()));
                    this.Preconditions.Clear();
                    // Preconditions is null from here on, so an AddPrecondition call on a disposed
                    // instance throws.
                    this.Preconditions = null;
                    InfoScreenView infoView = RootWorkItem.SmartParts.Get<InfoScreenView>().FirstOrDefault();
                    if (infoView != null)
                    {
                        Dorvodor.Presenter.Plugin.Base.Utility.CloseView(infoView);
                    }
                    AssociatedParameterView assocView = RootWorkItem.SmartParts.Get<AssociatedParameterView>().FirstOrDefault();
                    if (assocView != null)
                    {
                        Dorvodor.Presenter.Plugin.Base.Utility.CloseView(assocView);
                    }
                }
                catch (Exception ex)
                {
                    ICrashReportDialogService crashReportService = RootWorkItem.Services.Get<ICrashReportDialogService>();
                    if (crashReportService != null)
                    {
                        crashReportService.ShowDialog(ex);
                    }
                }
            }
        }
    }
}
