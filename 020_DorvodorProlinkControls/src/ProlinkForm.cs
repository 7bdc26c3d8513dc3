using System.Windows.Forms;

namespace Dorvodor.Prolink.Controls
{
    /// <summary>
    /// The base of the program's main form.
    /// </summary>
    public class ProlinkForm : Form
    {
    }
}
