using System.Drawing;
using System.Windows.Forms;
using Dorvodor.Prolink.Controls;
using Xunit;

namespace Dorvodor.Tests.ProlinkControls
{
    public class FaultItemLayoutTests
    {
        [Fact]
        public void Clear_button_keeps_to_the_bottom_right_and_makes_no_window_before_its_parent()
        {
            using (FaultList list = new FaultList { Size = new Size(400, 1000), ForeColor = Color.White })
            {
                FaultItem item = new FaultItem { BackColor = Color.White, CanSelfClear = true };
                Control clear = item.Controls[0];
                // A window made while resizing, before the parent has one, stays outside the
                // parent's window under Mono and is never drawn.
                Assert.False(clear.IsHandleCreated);

                list.FaultItems.Add(item);
                Assert.Equal(item.ClientSize.Width - 4, clear.Right);
                Assert.Equal(item.ClientSize.Height - 8, clear.Bottom);
                // The item's text keeps its own colour, not the list's white.
                Assert.NotEqual(Color.White.ToArgb(), item.ForeColor.ToArgb());
            }
        }

        [Fact]
        public void Item_that_cannot_self_clear_shows_no_clear_button()
        {
            using (Form form = new Form())
            {
                FaultItem item = new FaultItem { CanSelfClear = false };
                form.Controls.Add(item);
                form.Show();
                Application.DoEvents();

                // Control.Visible can read false while Mono's window for the button is shown;
                // the window's own state is what is drawn.
                object window = typeof(Control).Assembly.GetType("System.Windows.Forms.Hwnd")
                    .GetMethod("ObjectFromHandle").Invoke(null, new object[] { item.Controls[0].Handle });
                Assert.False((bool)window.GetType().GetProperty("Visible").GetValue(window));
            }
        }
    }
}
