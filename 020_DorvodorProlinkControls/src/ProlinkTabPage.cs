namespace Dorvodor.Prolink.Controls
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Dorvodor.IQ.AlphaControls;

    /// <summary>
    /// A page of a ProlinkTabControl; its caption, colours, fonts and image draw the page's tab.
    /// </summary>
    public class ProlinkTabPage : UserControl
    {
        /// <summary>
        /// These are shared static instances that every page starts with. The new modifier hides
        /// Control.DefaultFont.
        /// </summary>
        public static readonly new Font DefaultFont = new Font("Tahoma", 10f, FontStyle.Regular);
        public static readonly Font DefaultSelectedTabFont = new Font("Tahoma", 10f, FontStyle.Bold);

        private Font font = DefaultFont;
        private Font selectedFont = DefaultSelectedTabFont;
        private Color tabColor = SystemColors.Control;
        private Color selectedTabColor = SystemColors.Window;
        private AlphaImage image;
        private string text;

        public override Font Font
        {
            get { return this.font; }
            set
            {
                // The tab is redrawn only on a real change.
                if (!this.font.Equals(value))
                {
                    this.font = value;
                    this.UpdateParent();
                }
            }
        }

        public Font SelectedFont
        {
            get { return this.selectedFont; }
            set
            {
                // This setter has no equality check, so every set updates the tab.
                this.selectedFont = value;
                this.UpdateParent();
            }
        }

        public Color TabColor
        {
            get { return this.tabColor; }
            set
            {
                this.tabColor = value;
                this.UpdateParent();
            }
        }

        public Color SelectedTabColor
        {
            get { return this.selectedTabColor; }
            set
            {
                this.selectedTabColor = value;
                this.UpdateParent();
            }
        }

        public AlphaImage Image
        {
            get { return this.image; }
            set
            {
                this.image = value;
                this.UpdateParent();
            }
        }

        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set
            {
                if (base.ForeColor != value)
                {
                    base.ForeColor = value;
                    this.UpdateParent();
                }
            }
        }

        public override string Text
        {
            // Text never returns null: an unset caption reads as empty.
            get { return this.text ?? string.Empty; }
            set
            {
                if (this.text != value)
                {
                    this.text = value;
                    this.UpdateParent();
                }
            }
        }

        /// <summary>
        /// Hooks for subclasses. The base class does nothing in them.
        /// </summary>
        protected virtual void OnDeselected(object caller, ProlinkTabControlEventArgs e)
        {
        }

        protected virtual void OnDeselecting(object caller, ProlinkTabControlCancelEventArgs e)
        {
        }

        protected virtual void OnSelected(object caller, ProlinkTabControlEventArgs e)
        {
        }

        protected virtual void OnSelecting(object caller, ProlinkTabControlCancelEventArgs e)
        {
        }

        /// <summary>
        /// These let the owning tab control raise the protected hooks from outside the page.
        /// </summary>
        public void PerformDeselected(object caller, ProlinkTabControlEventArgs e)
        {
            this.OnDeselected(caller, e);
        }

        public void PerformDeselecting(object caller, ProlinkTabControlCancelEventArgs e)
        {
            this.OnDeselecting(caller, e);
        }

        public void PerformSelected(object caller, ProlinkTabControlEventArgs e)
        {
            this.OnSelected(caller, e);
        }

        public void PerformSelecting(object caller, ProlinkTabControlCancelEventArgs e)
        {
            this.OnSelecting(caller, e);
        }

        /// <summary>
        /// Only a ProlinkTabControl parent is told. A page without one keeps the new values but
        /// nothing is redrawn.
        /// </summary>
        private void UpdateParent()
        {
            ProlinkTabControl parent = base.Parent as ProlinkTabControl;
            if (parent != null)
            {
                parent.UpdateTab(this);
            }
        }
    }
}
