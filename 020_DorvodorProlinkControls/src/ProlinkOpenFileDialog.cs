/*
 * File dialog that differs from its base only by taking its title from the OpenFileDialogEx_Title
 * resource.
 */
namespace Dorvodor.Prolink.Controls
{
    public class ProlinkOpenFileDialog : ProlinkFileDialog
    {
        public ProlinkOpenFileDialog()
        {
            this.Title = Strings.OpenFileDialogEx_Title;
        }
    }
}
