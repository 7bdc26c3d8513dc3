/*
 * Shows a modal file picker that fills the application's body workspace. The caller sets Filter,
 * FilterIndex, InitialDirectory and related properties, then calls ShowDialog, which disables the
 * header workspace while the dialog is open. On load the file list is configured and the type
 * combo is filled from the filter pairs; choosing a type reloads the list with that pattern, and
 * picking a file copies its name into the text box. OK or Return runs DoFileOK: it checks
 * characters, builds a full path, may append the filter's extension, checks length and raises
 * FileOK, which can cancel. A one-second timer cancels the dialog if the current directory
 * disappears.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using Dorvodor.CE.Windows.Forms;
using Dorvodor.CE.IO;
using Dorvodor.Prolink.Common;
using OpenNETCF.IoC;

namespace Dorvodor.Prolink.Controls
{
    internal class ProlinkFileDialogForm : Form
    {
        #region Fields (10) 

        /// <summary>
        /// True by default; when set, ProcessFileName appends the selected filter's extension.
        /// </summary>
        private bool addExtension;
        private bool listExternalDrivesOnly;
        /// <summary>
        /// Holds the full combined path after DoFileOK, not just the typed name; a rejected length
        /// check still leaves the combined path here.
        /// </summary>
        private string fileName;
        /// <summary>
        /// Stored as null when empty, so LoadFilters can skip building items.
        /// </summary>
        private string filter;
        private string initialDirectory;
        /// <summary>
        /// Zero-based index into the description/pattern pairs; it is not range-checked here, and
        /// LoadFilters applies it only when a matching item exists.
        /// </summary>
        private int filterIndex;

        private ProlinkButton buttonOK;
        private ProlinkButton buttonCancel;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.Label labelType;
        private ProlinkTextBox textBoxName;
        private ProlinkFileList fileList1;
        private System.Windows.Forms.Timer timerCheckPath;
        private ProlinkComboBox prolinkComboBoxTypes;
        private System.Windows.Forms.Label labelHeader;

        #endregion Fields 

        #region Events (1) 

        public event CancelEventHandler FileOK;

        #endregion Events 

        #region Constructors (1) 

        public ProlinkFileDialogForm()
            : base()
        {
            this.InitializeComponent();

            this.addExtension = true;

            //Hide cursor for touch screens.
            Dorvodor.CE.Windows.Win32.Win32Window.UpdateWindowStyleExtended(this.Handle, 0, 0x04000000);
        }

        #endregion Constructors 

        #region Properties (9) 

        public bool AddExtension
        {
            get { return addExtension; }
            set { addExtension = value; }
        }

        public bool ListExternalDrivesOnly
        {
            get { return listExternalDrivesOnly; }
            set { listExternalDrivesOnly = value; }
        }

        public string FileName
        {
            get { return fileName == null ? string.Empty : fileName; }
            set 
            { 
                // Writes the text box too, so a name preset before showing appears in the field.
                this.textBoxName.Text = value;
                fileName = value;
            }
        }

        /// <summary>
        /// Expects "description|pattern" pairs, for example "Text|*.txt|All|*.*" (4 parts);
        /// "Text|*.txt|All" splits into 3 and throws ArgumentException.
        /// </summary>
        public string Filter
        {
            get { return filter == null ? string.Empty : filter; }
            set 
            {
                if (value != filter)
                {
                    if (value != null && value.Length > 0)
                    {
                        string[] filterItems = value.Split(new char[] { '|' });
                        if (filterItems != null)
                        {
                            if ((filterItems.Length % 2) != 0)
                            {
                                throw new ArgumentException("The specified filter is invalid.");
                            }
                        }
                    }
                    else
                    {
                        // Null and empty are both normalized to null.
                        value = null;
                    }

                    filter = value; 
                }
            }
        }

        public int FilterIndex
        {
            get { return filterIndex; }
            set { filterIndex = value; }
        }

        public string InitialDirectory
        {
            get { return initialDirectory == null ? string.Empty : initialDirectory; }
            set { initialDirectory = value; }
        }

        public int MaxFileNameLength
        {
            get 
            {
                return this.textBoxName.MaxLength;      
            }
            set
            {
                this.textBoxName.MaxLength = value;
            }
        }

        public string Title
        {
            get { return this.labelHeader.Text; }
            set { this.labelHeader.Text = value; }
        }

        #endregion Properties 

        #region Methods (the rest) 

        /// <summary>
        /// Expects the header and body workspaces to be registered under these keys and to be
        /// Controls; the cast throws otherwise.
        /// </summary>
        public DialogResult ShowDialog()
        {
            Control workspaceHeader = (Control)RootWorkItem.Workspaces.Get("workspace:Header");
            bool headerEnabled = workspaceHeader.Enabled;
            workspaceHeader.Enabled = false;
            Control workspaceBody = (Control)RootWorkItem.Workspaces.Get("workspace:Body");
            this.Bounds = workspaceBody.Bounds;

            // Blocks until the form closes; the header is then restored to its prior enabled
            // state, not forced to true.
            this.DialogResult = base.ShowDialog();

            workspaceHeader.Enabled = headerEnabled;

            return DialogResult;
        }

        private bool DoFileOK()
        {
            // An empty name fails silently, with no message, and keeps the dialog open.
            if (this.textBoxName.Text != string.Empty)
            {
                if (ValidateFilenameChars(this.textBoxName.Text) == false)
                {
                    // InvalidCharacters is only the text shown in the warning; the actual check
                    // uses PathEx.GetInvalidFileNameChars.
                    MessageBoxEx.Show(string.Format(global::Dorvodor.Prolink.Controls.Strings.FileDialogEx_InvalidFilename, this.textBoxName.Text, InvalidCharacters), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }                  

                // Example: current directory "\\Storage" and name "report" give
                // "\\Storage\\report".
                fileName = Path.Combine(fileList1.CurrentDirectory, this.textBoxName.Text);

                if (this.ProcessFileName() == true)
                {
                    // The length is checked after the extension is appended, so the extension
                    // counts toward the limit.
                    if (ValidateFilenameLength(fileName) == false)
                    {
                        MessageBoxEx.Show(global::Dorvodor.Prolink.Controls.Strings.FileDialogEx_PathTooLong, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                    
                    CancelEventArgs e = new CancelEventArgs();
                    OnFileOK(e);
                    // Succeeds only if no FileOK handler set Cancel.
                    return e.Cancel == false;
                }
            }

            return false;
        }

        private void LoadFilters()
        {
            this.prolinkComboBoxTypes.Items.Clear();

            if (filter != null)
            {
                string[] filters = filter.Split(new char[] { '|' });
                if (filters != null)
                {
                    if ((filters.Length % 2) == 0)
                    {
                        // Each pair becomes one combo item tagged with its FilterItem;
                        // comboBoxTypes_SelectedIndexChanged reads that tag back.
                        for (int i = 0; i < (filters.Length - 1); i += 2)
                        {
                            FilterItem item = new FilterItem(filters[i], filters[i + 1]);
                            ProlinkListItem listItem = new ProlinkListItem(item.Description);
                            listItem.Tag = item;
                            
                            this.prolinkComboBoxTypes.Items.Add(listItem);
                        }
                    }
                }
            }

            // An out-of-range filterIndex leaves the combo unselected, so OnLoad loads the list
            // with the "*" pattern instead.
            if (this.prolinkComboBoxTypes.Items.Count > filterIndex)
            {
                this.prolinkComboBoxTypes.SelectedIndex = filterIndex;
            }
        }

        private bool ProcessFileName()
        {
            string tempFileName = fileName;

            if (addExtension == true && prolinkComboBoxTypes.SelectedItem != null)
            {
                FilterItem item = prolinkComboBoxTypes.SelectedItem.Tag as FilterItem;
                if (item != null)
                {
                    // Example: pattern "*.txt" gives ".txt"; "report" becomes "report.txt",
                    // "report.TXT" is left alone (case-insensitive), and "report.doc" becomes
                    // "report.doc.txt".
                    string extension = Path.GetExtension(item.Filter);
                    string currentExtension = Path.GetExtension(tempFileName);
                
                    // A ".*" filter never adds an extension.
                    if(!((string.Compare(extension,".*",StringComparison.OrdinalIgnoreCase)==0)||(string.Compare(extension,currentExtension,StringComparison.OrdinalIgnoreCase)==0)))
                    {
                        fileName = tempFileName + extension;
                    }
                }
            }
             
            return true;
        }

        private bool ValidateFilenameChars(string filename)
        {
            // Compares every character of the name against every invalid character; the first
            // match rejects the name.
            char[] invalidChars = PathEx.GetInvalidFileNameChars();
            foreach (char c in filename)
            {
                foreach (char invalid in invalidChars)
                {
                    if (c == invalid)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        private static bool ValidateFilenameLength(string filename)
        {
            // A path of exactly 260 characters is accepted; 261 is rejected.
            if (filename.Length > 260)
            {
                return false;
            }

            return true;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            // Stops the directory check so no further tick sets DialogResult once the form is
            // closing.
            this.timerCheckPath.Enabled = false;
        }

        protected virtual void OnFileOK(CancelEventArgs e)
        {
            // Handlers receive the args and may set Cancel to keep the dialog open.
            if (FileOK != null)
            {
                FileOK(this, e);
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            if (DevicePlatform.IsWindowsEmbeddedCompact == true)
            {
                // On Windows Embedded Compact, turns off automatic input-panel deployment for this
                // window before base handling.
                NativeMethods.SHSipSetAutoDeploy(this.Handle, NativeMethods.SIP_AUTODEPLOY_STATE.DISABLE);
            }

            base.OnHandleCreated(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // KeyPreview is enabled in InitializeComponent, so the form sees Return and Escape
            // before child controls; Return follows the same path as the OK button.
            if (e.KeyCode == Keys.Return)
            {
                if (DoFileOK() == true)
                {
                    this.DialogResult = DialogResult.OK;
                }    
            }
            else if (e.KeyCode == Keys.Escape)
            {
                this.DialogResult = DialogResult.Cancel;
            }
            
            base.OnKeyDown(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            if ((this.Site != null) && (this.Site.DesignMode == true))
            {
                //Designer mode doesn't need to set settings.
            }
            else
            {
                // The file list receives its settings here, after the caller has set the
                // properties, rather than in the constructor.
                this.fileList1.InitialDirectory = this.InitialDirectory;
                this.fileList1.SearchPattern = "*";
                this.fileList1.ListExternalDrivesOnly = this.ListExternalDrivesOnly;

                //Load the initial files in file list.
                this.LoadFilters();
                // When LoadFilters selected a type, file loading is left to the selection-change
                // handler; otherwise the list is loaded here with "*".
                if (this.prolinkComboBoxTypes.SelectedIndex == -1)
                {
                    try
                    {
                        this.fileList1.LoadFiles();
                    }
                    catch (IOException)
                    {
                        // A failing directory read cancels and closes the dialog rather than
                        // showing an empty list.
                        this.DialogResult = DialogResult.Cancel;
                    }
                }

                // Selects the preset name so typing replaces it.
                this.textBoxName.SelectionLength = this.textBoxName.Text.Length;
                this.textBoxName.Focus();

                //Start the timer to check that directory always exists.
                this.timerCheckPath.Enabled = true;
            }

            base.OnLoad(e);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (DoFileOK() == true)
            {
                this.DialogResult = DialogResult.OK;
            }                
        }

        private void comboBoxTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index -1, for example after Items.Clear, is ignored.
            if (this.prolinkComboBoxTypes.SelectedIndex >= 0)
            {
                // Remembers the choice so FilterIndex reports the last selected type.
                this.filterIndex = this.prolinkComboBoxTypes.SelectedIndex;

                FilterItem filterItem = (FilterItem)this.prolinkComboBoxTypes.SelectedItem.Tag;

                // run the new filter
                this.fileList1.SearchPattern = filterItem.Filter;

                try
                {
                    this.fileList1.LoadFiles();
                }
                catch (IOException)
                {
                    this.DialogResult = DialogResult.Cancel;
                }
            }       
        }

        private void fileList1_FileItemSelected(object sender, FileItemEventArgs e)
        {
            // Directory entries do not overwrite the typed name; only files do.
            if (!e.FileItem.IsDirectory)
            {
                this.textBoxName.Text = e.FileItem.DisplayName;
            }
        }

        private void timerCheckPath_Tick(object sender, EventArgs e)
        {            
            // Runs every 1000 ms (the interval set in InitializeComponent) while the dialog is
            // open, cancelling if the browsed directory vanishes.
            if (Directory.Exists(this.fileList1.CurrentDirectory) == false)
            {
                this.DialogResult = DialogResult.Cancel;
            }
        }
        #endregion Methods 

        #region Nested Types (1) 

        /// <summary>
        /// Display text for the invalid-filename warning message.
        /// </summary>
        static readonly string InvalidCharacters = ("\\/:*?\"<>|");

        #endregion Nested Types 

        #region Component Designer generated code (2)

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer container, which holds components such as the timer, before the
        /// base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(ProlinkFileDialogForm));
            this.buttonOK = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.buttonCancel = new Dorvodor.Prolink.Controls.ProlinkButton();
            this.labelName = new global::System.Windows.Forms.Label();
            this.labelType = new global::System.Windows.Forms.Label();            
            this.timerCheckPath = new global::System.Windows.Forms.Timer();            
            this.labelHeader = new System.Windows.Forms.Label();
            this.prolinkComboBoxTypes = new Dorvodor.Prolink.Controls.ProlinkComboBox();
            this.fileList1 = new Dorvodor.Prolink.Controls.ProlinkFileList();
            this.textBoxName = new Dorvodor.Prolink.Controls.ProlinkTextBox();            
            this.SuspendLayout();            
            // 
            // labelName
            // 
            resources.ApplyResources(this.labelName, "labelName");
            this.labelName.Name = "labelName";
            // 
            // labelType
            // 
            resources.ApplyResources(this.labelType, "labelType");
            this.labelType.Name = "labelType";
            // 
            // timerCheckPath
            // 
            this.timerCheckPath.Interval = 1000;
            this.timerCheckPath.Tick += new System.EventHandler(this.timerCheckPath_Tick);
            // 
            // labelHeader
            // 
            resources.ApplyResources(this.labelHeader, "labelHeader");
            this.labelHeader.Name = "labelHeader";
            // 
            // prolinkComboBoxTypes
            // 
            resources.ApplyResources(this.prolinkComboBoxTypes, "prolinkComboBoxTypes");
            this.prolinkComboBoxTypes.Name = "prolinkComboBoxTypes";
            this.prolinkComboBoxTypes.SelectedIndexChanged += new System.EventHandler(this.comboBoxTypes_SelectedIndexChanged);
            // 
            // fileList1
            // 
            this.fileList1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.fileList1.InitialDirectory = "\\";
            resources.ApplyResources(this.fileList1, "fileList1");
            this.fileList1.Name = "fileList1";
            this.fileList1.SearchPattern = "*";
            this.fileList1.FileItemSelected += new Dorvodor.Prolink.Controls.FileItemEventHandler(this.fileList1_FileItemSelected);
            // 
            // textBoxName
            // 
            resources.ApplyResources(this.textBoxName, "textBoxName");
            this.textBoxName.Name = "textBoxName";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            // 
            // buttonOK            
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // ProlinkFileDialogForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;            
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.labelHeader);            
            this.Controls.Add(this.prolinkComboBoxTypes);
            this.Controls.Add(this.fileList1);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.labelType);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Name = "ProlinkFileDialogForm";            
            this.ResumeLayout(false);

        }
        #endregion
        #endregion Component Designer generated code 
    }
}
