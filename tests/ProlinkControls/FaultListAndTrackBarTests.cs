using System.Drawing;
using System.Windows.Forms;
using Dorvodor.Prolink.Controls;
using Xunit;

namespace Dorvodor.Tests.ProlinkControls
{
    public class FaultListAndTrackBarTests
    {
        [Fact]
        public void Fault_list_stacks_its_items_and_closes_up_when_one_grows_or_goes()
        {
            // The list is tall enough that both items fit without scrolling.
            using (FaultList list = new FaultList { Size = new Size(300, 1000) })
            {
                FaultItem first = new FaultItem();
                FaultItem second = new FaultItem();
                list.FaultItems.Add(first);
                list.FaultItems.Add(second);
                Assert.Equal(0, first.Top);
                // Items are stacked with no gap.
                Assert.Equal(first.Height, second.Top);
                Assert.Equal(list.ClientSize.Width, second.Width);

                int height = first.Height;
                // This makes the item taller, and the items below must move down with it.
                first.CanSelfClear = true;
                Assert.True(first.Height > height);
                Assert.Equal(first.Height, second.Top);

                // Removing an item also removes its control, and the remaining items close up to
                // the top.
                list.FaultItems.Remove(first);
                Assert.Equal(0, second.Top);
                Assert.False(list.Controls.Contains(first));
                Assert.Single(list.FaultItems);
            }
        }

        [Fact]
        public void Track_bar_value_follows_the_tap_rounded_and_kept_in_range()
        {
            // The volume slider of the video view: 60 to 100 on 165 px, so the thumb's centre runs
            // from x = 6 to x = 159.
            using (TappableTrackBar bar = new TappableTrackBar { Minimum = 60, Maximum = 100, Value = 100, Size = new Size(165, 26) })
            {
                int changes = 0;
                bar.ValueChanged += (s, e) => changes++;

                // The centre runs over 153 px for 40 values: (82 - 6) / 153 * 40 = 19.9, and 60 +
                // 19.9 rounds to 80.
                bar.Tap(82);
                Assert.Equal(80, bar.Value);
                // (83 - 6) / 153 * 40 = 20.1, which also rounds to 80. The value is unchanged, so
                // no ValueChanged is raised.
                bar.Tap(83);
                Assert.Equal(80, bar.Value);
                // Taps outside the thumb's range are clamped to Minimum and Maximum.
                bar.Tap(0);
                Assert.Equal(60, bar.Value);
                bar.Tap(500);
                Assert.Equal(100, bar.Value);
                // Three changes: 100 to 80, 80 to 60, and 60 to 100.
                Assert.Equal(3, changes);
            }
        }

        private class TappableTrackBar : ProlinkTrackBar
        {
            public void Tap(int x)
            {
                // Both down and up are sent, so the tap is complete whichever event sets the
                // value.
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, 10, 0));
                OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x, 10, 0));
            }
        }
    }
}
