using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Dorvodor.Prolink.Controls
{
    /// <summary>
    /// A playback position bar: a track from Minimum to Maximum with a thumb at Value, the start
    /// and end texts at its ends, and bookmark images (from ImageList) above their values. A tap
    /// or drag on the track moves Value when UserCanChangeValue is set.
    /// </summary>
    public class PlaybackBar : Control
    {
        /// <summary>
        /// Each end of the control keeps this width for its text, and the track takes the rest. A
        /// control narrower than 180 pixels gets a track 1 pixel wide.
        /// </summary>
        private const int TextWidth = 90;
        private const int TrackHeight = 8;
        private const int ThumbWidth = 12;

        private BookmarkItemCollection bookmarkItems;
        private ImageList imageList;
        private int minimum;
        private int maximum = 100;
        private int value;
        private bool drawThumb = true;
        private bool userCanChangeValue = true;
        private bool tracking;
        private string startText = string.Empty;
        private string endText = string.Empty;

        public event EventHandler ValueChanged;
        public event EventHandler ValueChangedByUser;

        public PlaybackBar()
        {
            bookmarkItems = new BookmarkItemCollection(this);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
        }

        public BookmarkItemCollection BookmarkItems
        {
            get { return bookmarkItems; }
        }

        public bool DrawThumb
        {
            get { return drawThumb; }
            set { drawThumb = value; Invalidate(); }
        }

        public string EndText
        {
            get { return endText; }
            set { endText = value ?? string.Empty; Invalidate(); }
        }

        public ImageList ImageList
        {
            get { return imageList; }
            set { imageList = value; Invalidate(); }
        }

        public int Maximum
        {
            get { return maximum; }
            set
            {
                maximum = value;
                // Minimum is pulled down with Maximum so that Minimum <= Maximum always holds.
                // Value is then clamped through its property, so ValueChanged fires.
                if (minimum > maximum) minimum = maximum;
                if (this.value > maximum) Value = maximum;
                Invalidate();
            }
        }

        public int Minimum
        {
            get { return minimum; }
            set
            {
                minimum = value;
                // Keeps Minimum <= Maximum. It runs before Value is clamped, because the Value
                // setter clamps against both bounds.
                if (maximum < minimum) maximum = minimum;
                if (this.value < minimum) Value = minimum;
                Invalidate();
            }
        }

        public string StartText
        {
            get { return startText; }
            set { startText = value ?? string.Empty; Invalidate(); }
        }

        public bool UserCanChangeValue
        {
            get { return userCanChangeValue; }
            set { userCanChangeValue = value; }
        }

        /// <summary>
        /// Kept within Minimum and Maximum; a change raises ValueChanged.
        /// </summary>
        public int Value
        {
            get { return value; }
            set
            {
                // Out-of-range input is clamped, not rejected: with a range of 0..100, setting 150
                // stores 100.
                int newValue = Math.Max(minimum, Math.Min(maximum, value));
                // Setting the current value again raises no event and does not repaint.
                if (this.value != newValue)
                {
                    this.value = newValue;
                    Invalidate();
                    OnValueChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Moves Value to the nearest bookmark after it and returns that bookmark, or null if
        /// there is none.
        /// </summary>
        public BookmarkItem GoToNextBookmark()
        {
            BookmarkItem next = null;
            foreach (BookmarkItem item in bookmarkItems)
            {
                // The strict comparison skips a bookmark at the current value, so repeated calls
                // step forward. Among bookmarks with equal values, the first in the collection
                // wins.
                if (item.Value > value && (next == null || item.Value < next.Value))
                    next = item;
            }
            if (next != null)
                Value = next.Value;
            return next;
        }

        /// <summary>
        /// Moves Value to the nearest bookmark before it and returns that bookmark, or null if
        /// there is none.
        /// </summary>
        public BookmarkItem GoToPreviousBookmark()
        {
            BookmarkItem previous = null;
            foreach (BookmarkItem item in bookmarkItems)
            {
                // The strict comparison skips a bookmark at the current value, so repeated calls
                // step back.
                if (item.Value < value && (previous == null || item.Value > previous.Value))
                    previous = item;
            }
            if (previous != null)
                Value = previous.Value;
            return previous;
        }

        protected virtual void OnValueChanged(EventArgs e)
        {
            if (ValueChanged != null)
                ValueChanged(this, e);
        }

        protected virtual void OnValueChangedByUser(EventArgs e)
        {
            if (ValueChangedByUser != null)
                ValueChangedByUser(this, e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            using (SolidBrush back = new SolidBrush(BackColor))
                g.FillRectangle(back, ClientRectangle);

            Rectangle track = TrackBounds;
            TextRenderer.DrawText(g, startText, Font, new Rectangle(0, 0, TextWidth, Height), ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter);
            TextRenderer.DrawText(g, endText, Font, new Rectangle(Width - TextWidth, 0, TextWidth, Height), ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter);

            // The bar is centred vertically in the track: a 30-pixel-high control puts the 8-pixel
            // bar at Y 11.
            Rectangle bar = new Rectangle(track.X, track.Y + (track.Height - TrackHeight) / 2, track.Width, TrackHeight);
            g.FillRectangle(SystemBrushes.ControlDark, bar);
            // The played part runs from the start of the track to the thumb position.
            g.FillRectangle(SystemBrushes.Highlight, new Rectangle(bar.X, bar.Y, XFromValue(value) - bar.X, bar.Height));

            if (imageList != null)
            {
                foreach (BookmarkItem item in bookmarkItems)
                {
                    // Bookmarks whose ImageIndex lies outside the list are not drawn. Without an
                    // ImageList, no bookmark is drawn.
                    if (item.ImageIndex >= 0 && item.ImageIndex < imageList.Images.Count)
                    {
                        Image image = imageList.Images[item.ImageIndex];
                        // The image is centred on the bookmark's X and sits just above the bar,
                        // but never above the top edge.
                        g.DrawImage(image, XFromValue(item.Value) - image.Width / 2, Math.Max(0, bar.Y - image.Height));
                    }
                }
            }

            if (drawThumb)
                g.FillRectangle(SystemBrushes.ControlText, new Rectangle(XFromValue(value) - ThumbWidth / 2, track.Y, ThumbWidth, track.Height));

            base.OnPaint(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Only a press inside the track starts tracking. Later moves follow the pointer even
            // outside the track, with X clamped to the track.
            if (userCanChangeValue && TrackBounds.Contains(e.X, e.Y))
            {
                tracking = true;
                SetValueByUser(e.X);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (tracking)
                SetValueByUser(e.X);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Any mouse up ends tracking, wherever the pointer is.
            tracking = false;
        }

        private Rectangle TrackBounds
        {
            // The Math.Max keeps the width at least 1, so SetValueByUser never divides by zero.
            get { return new Rectangle(TextWidth, 0, Math.Max(1, Width - 2 * TextWidth), Height); }
        }

        private void SetValueByUser(int x)
        {
            Rectangle track = TrackBounds;
            int old = value;
            // Uses long so that maximum - minimum cannot overflow when the bounds are near int's
            // limits.
            long range = (long)maximum - minimum;
            // With a range of 0..100 and a track at X 90 that is 200 wide, a tap at x 190 gives
            // 100 * 100 / 200 = 50.
            Value = minimum + (int)(range * Math.Max(0, Math.Min(track.Width, x - track.X)) / track.Width);
            // Value's setter has already raised ValueChanged, so ValueChangedByUser comes second,
            // and only on a real change.
            if (value != old)
                OnValueChangedByUser(EventArgs.Empty);
        }

        private int XFromValue(int v)
        {
            Rectangle track = TrackBounds;
            long range = (long)maximum - minimum;
            // An empty range puts every value at the track start. With a range of 0..100 and a
            // track at X 90 that is 200 wide, value 50 maps to 90 + 100 = 190.
            return track.X + (range == 0 ? 0 : (int)(track.Width * ((long)v - minimum) / range));
        }

        /// <summary>
        /// The bookmarks of a PlaybackBar. Adding one attaches it to the bar.
        /// </summary>
        public class BookmarkItemCollection : CollectionBase
        {
            private PlaybackBar owner;

            public BookmarkItemCollection(PlaybackBar owner)
            {
                this.owner = owner;
            }

            public BookmarkItem this[int index]
            {
                get { return (BookmarkItem)InnerList[index]; }
            }

            public int Add(BookmarkItem item)
            {
                return List.Add(item);
            }

            public void Remove(BookmarkItem item)
            {
                List.Remove(item);
            }

            /// <summary>
            /// Sets the item's playbackBar to this bar so the item refers back to it.
            /// </summary>
            protected override void OnInsertComplete(int index, object value)
            {
                ((BookmarkItem)value).playbackBar = owner;
                owner.Invalidate();
            }

            protected override void OnRemoveComplete(int index, object value)
            {
                ((BookmarkItem)value).playbackBar = null;
                owner.Invalidate();
            }

            protected override void OnClear()
            {
                // Clear does not call OnRemoveComplete, so each item is detached here before the
                // list empties.
                foreach (BookmarkItem item in InnerList)
                    item.playbackBar = null;
            }

            protected override void OnClearComplete()
            {
                owner.Invalidate();
            }
        }
    }
}
