// The device's video player without its decoder (see PlayerControl): with no decoder the surface
// stays black, and the video size reported is the surface's own, so a caller that scales
// the control to the video keeps its size.
using System.Drawing;
using System.Windows.Forms;

namespace Dorvodor.Prolink.Controls
{
    public class VideoPlayerControl : PlayerControl
    {
        public VideoPlayerControl()
        {
            BackColor = Color.Black;
        }

        public int VideoHeight
        {
            get { return Height; }
        }

        public int VideoWidth
        {
            get { return Width; }
        }
    }
}
