/*
 * A list control for wireless network items that draws a signal-strength icon on each row after
 * the base row drawing. The four bar images are loaded from embedded resources only when the
 * platform is not Win32NT, and Dispose frees them under the same test. BaseItems gives the base
 * list a fresh TouchListItem copy of the items, while Items exposes the typed collection itself.
 * SelectedItem translates between items and the base SelectedIndex.
 */
using System;
using System.Linq;

using System.Drawing;
using Dorvodor.CE.Windows.Forms;

using Dorvodor.IQ.AlphaControls;
using Dorvodor.Prolink.Infrastructure.Entities;

namespace Dorvodor.Prolink.Controls
{
    public class ProlinkWirelessList : ProlinkList
    {
        private ProlinkWirelessListItemCollection items;

        private AlphaImage alphaImageWifi1Bar;
        private AlphaImage alphaImageWifi2Bar;
        private AlphaImage alphaImageWifi3Bar;
        private AlphaImage alphaImageWifi4Bar;

        public ProlinkWirelessList()
        {
            items = new ProlinkWirelessListItemCollection(this);
            // On Win32NT platforms nothing is loaded and all four image fields stay null.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                alphaImageWifi1Bar = AlphaImage.CreateFromResource("Dorvodor.Prolink.Controls.Resources.WiFi 1 Bar.png");
                alphaImageWifi2Bar = AlphaImage.CreateFromResource("Dorvodor.Prolink.Controls.Resources.WiFi 2 Bar.png");
                alphaImageWifi3Bar = AlphaImage.CreateFromResource("Dorvodor.Prolink.Controls.Resources.WiFi 3 Bar.png");
                alphaImageWifi4Bar = AlphaImage.CreateFromResource("Dorvodor.Prolink.Controls.Resources.WiFi 4 Bar.png");
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Uses the same platform test as the constructor, so it disposes the images only in
            // the case where they were created.
            if (disposing && Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                alphaImageWifi1Bar.Dispose();
                alphaImageWifi2Bar.Dispose();
                alphaImageWifi3Bar.Dispose();
                alphaImageWifi4Bar.Dispose();
            }

            base.Dispose(disposing);
        }

        public override System.Collections.Generic.IList<Dorvodor.IQ.TouchControls.TouchListItem> BaseItems
        {
            get
            {
                // Recreates the collection if it is null.
                if (items == null)
                    items = new ProlinkWirelessListItemCollection(this);

                // Builds a new list on each call, so edits to the returned list do not reach
                // items; OfType drops entries that are not TouchListItem.
                return items.OfType<Dorvodor.IQ.TouchControls.TouchListItem>().ToList<Dorvodor.IQ.TouchControls.TouchListItem>();
            }
        }

        public ProlinkWirelessListItemCollection Items
        {
            get { return items; }
        }

        public new ProlinkWirelessListItem SelectedItem
        {
            get
            {
                // The range check turns a missing or stale selection, such as an index of -1, into
                // null.
                if (SelectedIndex >= 0 && SelectedIndex < items.Count)
                    return items[this.SelectedIndex];
                else
                    return null;
            }
            set
            {
                // A value not found in items leaves SelectedIndex unchanged.
                foreach (ProlinkWirelessListItem item in items)
                {
                    if (item == value)
                    {
                        SelectedIndex = items.IndexOf(item);
                        break;
                    }
                }
            }
        }

        #region V25 - AddDecoration
        /// <summary>
        /// Adds decoration to each wi.fi list item to show the signal quality.
        /// </summary>
        /// <param name="e">The drawing data of the item.</param>
        private void AddDecoration(DrawItemEventArgs e)
        {
            // e.Index is used directly as an index into Items, so it must be within the
            // collection's range.
            ProlinkWirelessListItem item = Items[e.Index];

            AlphaImage image = null;
            switch (item.SignalQuality)
            {
                case SignalQuality.Excellent:
                    image = alphaImageWifi4Bar;
                    break;
                case SignalQuality.High:
                    image = alphaImageWifi3Bar;
                    break;
                case SignalQuality.Normal:
                    image = alphaImageWifi2Bar;
                    break;
                case SignalQuality.Poor:
                    image = alphaImageWifi1Bar;
                    break;
                case SignalQuality.Unknown:
                    break;
            }

            // Unknown quality leaves image null, and so does every case on Win32NT where the
            // images were never loaded; nothing is drawn then.
            if (image != null)
            {
                // The icon's left edge sits 80 px left of the row's right edge and it is centred
                // vertically: for a row at Y 100 with Height 40 and an 18 px tall icon, the top is
                // 100 + (40 - 18) / 2 = 111.
                Rectangle location = new Rectangle(e.Bounds.Right - 80, e.Bounds.Y + (e.Bounds.Height - image.Height) / 2, image.Width, image.Height);
                image.Draw(e.Graphics, location);
            }
        }
        #endregion V25 - AddDecoration

        #region OnDrawItem
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // Base row drawing runs first so the icon paints on top of it.
            base.OnDrawItem(e);

            AddDecoration(e);
        }
        #endregion
    }
}
