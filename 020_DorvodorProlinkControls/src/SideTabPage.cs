/*
 * Defines a side-tab page control whose appearance settings are pushed to a containing
 * SideTabControl: each property setter stores a value only when it differs and then calls
 * UpdateParent, which hands the page to the parent's UpdateTab. Painting renders the whole page
 * off-screen through SideTabPageRenderer and copies just the invalidated area to the screen.
 * Selection changes flow the other way: the parent calls the public Perform methods, which forward
 * to protected virtual hooks that subclasses can override. Disposing a page detaches it from its
 * parent's tab collection.
 */
namespace Dorvodor.Prolink.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    public class SideTabPage : UserControl
    {
        /// <summary>
        /// Designer container; Dispose disposes it only when it is not null.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Backs the overridden Font property, so the page's font is kept here rather than in the
        /// base control.
        /// </summary>
        private System.Drawing.Font font;
        private System.Drawing.Font font2;
        private System.Drawing.Color foreColor2;
        private string text;
        private string text2;
        private TabType tabType;

        /// <summary>
        /// These defaults match the Reset and ShouldSerialize methods below (ControlText for
        /// ForeColor2, None for TabType), so a fresh page writes neither value to designer code.
        /// </summary>
        public SideTabPage()
        {
            this.InitializeComponent();
            this.font = new System.Drawing.Font("Tahoma", 10f, FontStyle.Regular);
            this.font2 = new System.Drawing.Font("Tahoma", 9f, FontStyle.Regular);
            this.foreColor2 = SystemColors.ControlText;
            this.tabType = TabType.None;
        }

        /// <summary>
        /// Only the setter is overridden; reading still comes from the base control, and a real
        /// change is reported to the parent.
        /// </summary>
        public override Color BackColor
        {
            set
            {
                if (base.BackColor != value)
                {
                    base.BackColor = value;
                    this.UpdateParent();
                }
            }
        }

        public override System.Drawing.Font Font
        {
            get
            {
                return this.font;
            }
            set
            {
                // Font.Equals compares the font's attributes, so assigning a new but equal Font
                // instance does not trigger a parent update.
                if (!this.font.Equals(value))
                {
                    this.font = value;
                    this.UpdateParent();
                }
            }
        }

        public System.Drawing.Font Font2
        {
            get
            {
                return this.font2;
            }
            set
            {
                if (!this.font2.Equals(value))
                {
                    this.font2 = value;
                    this.UpdateParent();
                }
            }
        }

        public override Color ForeColor
        {
            set
            {
                if (base.ForeColor != value)
                {
                    base.ForeColor = value;
                    this.UpdateParent();
                }
            }
        }

        public System.Drawing.Color ForeColor2
        {
            get
            {
                return this.foreColor2;
            }
            set
            {
                if (this.foreColor2 != value)
                {
                    this.foreColor2 = value;
                    this.UpdateParent();
                }
            }
        }

        /// <summary>
        /// Null when the page is not hosted directly in a SideTabControl, for example before it is
        /// added to one.
        /// </summary>
        public SideTabControl SideTabControl
        {
            get
            {
                return (base.Parent as SideTabControl);
            }
        }

        public bool SupportsUnlimitedSelect { get; set; }

        public TabType TabType
        {
            get
            {
                return this.tabType;
            }
            set
            {
                if (this.tabType != value)
                {
                    this.tabType = value;
                    this.UpdateParent();
                }
            }
        }

        public override string Text
        {
            get
            {
                // A null text reads as an empty string, so callers never get null, even before
                // Text is ever set.
                if (this.text == null)
                {
                    return string.Empty;
                }
                return this.text;
            }
            set
            {
                if (this.text != value)
                {
                    this.text = value;
                    this.UpdateParent();
                }
            }
        }

        public string Text2
        {
            get
            {
                if (this.text2 == null)
                {
                    return string.Empty;
                }
                return this.text2;
            }
            set
            {
                if (this.text2 != value)
                {
                    this.text2 = value;
                    this.UpdateParent();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The page takes itself out of its parent's TabPages before the base disposal runs.
            if (disposing && (this.SideTabControl != null))
            {
                this.SideTabControl.TabPages.Remove(this);
            }
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            base.SuspendLayout();
            base.ResumeLayout(false);
        }

        protected virtual void OnDeselected(object caller, SideTabControlEventArgs e)
        {
        }

        protected virtual void OnDeselecting(object caller, SideTabControlCancelEventArgs e)
        {
        }

        /// <summary>
        /// The renderer always draws the full client rectangle into a bitmap the size of the
        /// control, and only the clip rectangle is copied out. Source and destination rectangles
        /// are the same, so pixels line up one to one: a 20x10 clip at (4,4) copies exactly those
        /// pixels from the same place in the bitmap.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            using (Bitmap bitmap = new Bitmap(base.Width, base.Height))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    Rectangle clientRectangle = base.ClientRectangle;
                    SideTabPageRenderer.DrawSideTabPage(graphics, clientRectangle, this.tabType);
                    e.Graphics.DrawImage(bitmap, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);
                }
            }
        }

        /// <summary>
        /// Left empty because OnPaint covers the clip area from the bitmap, so a separate
        /// background pass is not needed.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected virtual void OnSelected(object caller, SideTabControlEventArgs e)
        {
        }

        protected virtual void OnSelecting(object caller, SideTabControlCancelEventArgs e)
        {
        }

        /// <summary>
        /// The drawing depends on ClientRectangle, so the whole page is invalidated after any size
        /// change.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            base.Invalidate();
        }

        /// <summary>
        /// Public entry point the parent uses to run the protected hook; none of the Perform
        /// methods adds behaviour of its own.
        /// </summary>
        public void PerformDeselected(object caller, SideTabControlEventArgs e)
        {
            this.OnDeselected(caller, e);
        }

        public void PerformDeselecting(object caller, SideTabControlCancelEventArgs e)
        {
            this.OnDeselecting(caller, e);
        }

        public void PerformSelected(object caller, SideTabControlEventArgs e)
        {
            this.OnSelected(caller, e);
        }

        public void PerformSelecting(object caller, SideTabControlCancelEventArgs e)
        {
            this.OnSelecting(caller, e);
        }

        /// <summary>
        /// The Windows Forms designer finds ResetX and ShouldSerializeX methods by name, even
        /// private ones, to offer Reset and to decide what to write to code.
        /// </summary>
        private void ResetForeColor2()
        {
            this.ForeColor2 = SystemColors.ControlText;
        }

        private void ResetTabType()
        {
            this.TabType = TabType.None;
        }

        private bool ShouldSerializeForeColor2()
        {
            // The comparison is by ARGB value, so any color equal to ControlText in ARGB counts as
            // the default, even when it is not the same named color.
            return (this.foreColor2.ToArgb() != SystemColors.ControlText.ToArgb());
        }

        private bool ShouldSerializeTabType()
        {
            return (this.tabType != TabType.None);
        }

        /// <summary>
        /// Does nothing when the page is not in a SideTabControl; the new value is still kept, but
        /// no parent is told about it.
        /// </summary>
        internal void UpdateParent()
        {
            SideTabControl parent = base.Parent as SideTabControl;
            if (parent != null)
            {
                parent.UpdateTab(this);
            }
        }
    }
}
