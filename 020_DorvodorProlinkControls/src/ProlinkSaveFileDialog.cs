using System.IO;
using System.Globalization;
using System.ComponentModel;
using System.Windows.Forms;
using Dorvodor.IQ.Common;
using Strings = Dorvodor.Prolink.Controls.Strings;


namespace Dorvodor.Prolink.Controls {
    /// <summary> Represents the common SaveFileDialog for ProlinkUX </summary>
    public class ProlinkSaveFileDialog : ProlinkFileDialog {

        /// <summary>
        /// True from the constructor onward, so prompting is on unless turned off.
        /// </summary>
        bool overwritePrompt;


        public ProlinkSaveFileDialog() {
            Title = Strings.SaveFileDialogEx_Title;
            overwritePrompt = true;
        }


        /// <summary>
        /// Gets or sets a value indicating whether the dialog box asks the user for permission to overwrite a file that already exists.
        /// </summary>
        public bool OverwritePrompt {
            get { return overwritePrompt; }
            set { overwritePrompt = value; }
        }


        private bool PromptFileOverwrite(string filename) {
            // The resource string receives the file name as {0}. Invariant culture keeps the
            // formatting independent of the device locale.
            string fileName = string.Format(CultureInfo.InvariantCulture, Strings.SaveFileDialogEx_Overwrite, filename);

            DialogResult result = MessageBoxEx.Show(fileName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            // Only Yes allows the overwrite. Any other result cancels.
            return (result == DialogResult.Yes) ? true : false;
        }

        /// <summary>
        /// The method that is called whenever Save button is clicked.
        /// </summary>
        /// <param name="e"> A CancelEventArgs that contains the event data. </param>
        protected override void OnFileOK(CancelEventArgs e) {
            // Cancel is set before base.OnFileOK, so FileOK subscribers are still raised and
            // already see e.Cancel as true.
            if (overwritePrompt) {
                // Check if there's a file with the same name.
                if (File.Exists(this.FileName) == true) {
                    // Only the name, without the folder, is shown in the prompt.
                    string name = Path.GetFileName(this.FileName);

                    if (PromptFileOverwrite(name) == false) {
                        e.Cancel = true;
                    }
                }
            }

            base.OnFileOK(e);
        }

    }
}
