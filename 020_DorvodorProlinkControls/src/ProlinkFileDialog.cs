using System.ComponentModel;
using System.Windows.Forms;
using Strings = Dorvodor.Prolink.Controls.Strings;

namespace Dorvodor.Prolink.Controls {
    /// <summary> Represents the common dialog of file management for ProlinkUX. </summary>
    public abstract class ProlinkFileDialog : Component {

        /// <summary>
        /// The field is cleared so a second Dispose does not dispose the form again. The forwarding
        /// properties cannot be used after disposal.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (fileDialogExForm != null) {
                    fileDialogExForm.Dispose();
                    fileDialogExForm = null;
                }
            }

            if (disposing && components != null) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> Required designer variable. </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> Required method for Designer support - do not modify the contents of this method with the Code Editor. </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
        }

        #endregion

        /// <summary>
        /// Created in the constructor. Every property below only forwards to this form, and this
        /// class keeps no copy of those settings.
        /// </summary>
        private ProlinkFileDialogForm fileDialogExForm;

        /// <summary>
        /// Raised through OnFileOK when the form reports its FileOK. Handlers may set Cancel.
        /// </summary>
        public event CancelEventHandler FileOK;


        public ProlinkFileDialog() {
            InitializeComponent();
			
            // Sets the culture on the shared Strings resources before anything reads them. Because
            // this base constructor runs first, derived constructors such as the save dialog's get
            // text in this culture.
            Strings.Culture = Dorvodor.IQ.Common.CustomResourceManager.Instance.Culture;

            fileDialogExForm = new ProlinkFileDialogForm();
            // Routed through the virtual OnFileOK so subclasses can set Cancel before the public
            // FileOK event is raised.
            fileDialogExForm.FileOK += new System.ComponentModel.CancelEventHandler(fileDialogExForm_FileOK);
        }


        /// <summary> Gets or sets a value indicating whether the dialog box automatically adds an extension to a file name if the user omits the extension. </summary>
        public bool AddExtension {
            get { return fileDialogExForm.AddExtension; }
            set { fileDialogExForm.AddExtension = value; }
        }

        /// <summary> Gets or sets a value indicating whether the LoadFileDialog only shows the External USB. </summary>
        public bool ListExternalDrivesOnly {
            get { return fileDialogExForm.ListExternalDrivesOnly; }
            set { fileDialogExForm.ListExternalDrivesOnly = value; }
        }

        /// <summary> Gets or sets a string containing the file name selected in the file dialog box. </summary>
        public string FileName {
            get { return fileDialogExForm.FileName; }
            set { fileDialogExForm.FileName = value; }
        }

        /// <summary> Gets or sets the current file name filter string, which determines the choices that appear in the following form "description|extesions".
        ///  e.g. "Text Files (*.txt)|*.txt" </summary>
        public string Filter {
            get { return fileDialogExForm.Filter; }
            set { fileDialogExForm.Filter = value; }
        }

        /// <summary> Gets or sets the index of the filter currently selected in the file dialog box. </summary>
        public int FilterIndex {
            get { return fileDialogExForm.FilterIndex; }
            set { fileDialogExForm.FilterIndex = value; }
        }

        /// <summary> Gets or sets the initial directory displayed by the LoadFileDialog. </summary>
        public string InitialDirectory {
            get { return fileDialogExForm.InitialDirectory; }
            set { fileDialogExForm.InitialDirectory = value; }
        }

        /// <summary> Gets or sets the maximum length of filename which is displayed in the listview. </summary>
        public int MaxFileNameLength {
            get { return fileDialogExForm.MaxFileNameLength; }
            set { fileDialogExForm.MaxFileNameLength = value; }
        }

        /// <summary> Gets or sets the file dialog box title. </summary>
        public string Title {
            get { return fileDialogExForm.Title; }
            set { fileDialogExForm.Title = value; }
        }

        protected virtual void OnFileOK(System.ComponentModel.CancelEventArgs e) {
            // With no subscribers, e is returned unchanged.
            if (FileOK != null) {
                FileOK(this, e);
            }
        }

        /// <summary> Shows the form as a modal dialog box with the currently active window set as its owner. </summary>
        public DialogResult ShowDialog() {
            // Every call shows the same form instance created in the constructor.
            return fileDialogExForm.ShowDialog();
        }

        private void fileDialogExForm_FileOK(object sender, CancelEventArgs e) {
            this.OnFileOK(e);
        }

    }

}
