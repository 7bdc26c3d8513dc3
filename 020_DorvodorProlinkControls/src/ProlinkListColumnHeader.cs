/*
 * Column header for a ProlinkList that stores its caption text and a Multiline flag, and reaches
 * its owning list through the inherited TouchList reference.
 */
using Dorvodor.IQ.TouchControls;
using Dorvodor.IQ.AlphaControls;
using Dorvodor.IQ.Common;
using System.Windows.Forms;
using Dorvodor.Prolink.Common;

namespace Dorvodor.Prolink.Controls
{
    public class ProlinkListColumnHeader : TouchListColumnHeader
    {
        public ProlinkListColumnHeader() { }
        public ProlinkListColumnHeader(string text) { this.Text = text; }

        public ProlinkList ProlinkList
        {
            // The as cast yields null when the header has no list or belongs to a TouchList that
            // is not a ProlinkList.
            get { return TouchList as ProlinkList; }
            internal set { this.TouchList = value; }
        }

        public bool Multiline { get; set; }
    }
}
