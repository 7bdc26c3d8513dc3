/*
 * Draws a list whose rows are buttons and whose sub-items are gradient bars with size-fitted text,
 * and tracks one "active" item that is highlighted. Each row gets a palette colour chosen by its
 * index; the active row is drawn pushed on a lightened tint of that colour, and other even rows
 * get a light gray background. Activation runs through OnItemActivate, which adopts the current
 * SelectedItem as the active item and repaints both the old and the new row. The ActiveItem setter
 * only moves the selection and then defers to OnItemActivate, so the active item always ends up
 * being whatever is selected.
 */
using System;
using System.Collections.Generic;
using Dorvodor.CE.Drawing;
using Dorvodor.CE.Windows.Forms;
using Dorvodor.Prolink.Controls;
using System.Drawing;

namespace Dorvodor.Prolink.Controls
{
    public class GraphList : List
    {
        #region Fields (3)
        private Color alternateColor;
        /// <summary>
        /// Palette indexed by row index modulo its length; with 8 colours, row 10 uses index 2
        /// (Blue) and row 8 wraps back to Red.
        /// </summary>
        private Color[] colors;
        /// <summary>
        /// Row drawn as active; only OnItemActivate assigns it lasting values, from SelectedItem.
        /// </summary>
        private ListItem activeItem = null;
        
        #endregion Fields

        #region Constructors (1)

        public GraphList()
            : base()
        {
            InitializeComponent();

            alternateColor = Color.FromArgb(229, 229, 229);
            colors = new Color[] { Color.Red, Color.Green, Color.Blue, Color.DarkOrange, Color.Purple, Color.Brown, Color.Gold, Color.DarkBlue };
        }

        #endregion Constructors

        #region Properties (1)

        public ListItem ActiveItem
        {
            get { return activeItem; }
            set
            {
                if (activeItem != value)
                {
                    ListItem previousItem = activeItem;
                    activeItem = value;

                    // A value not in the list leaves the selection unchanged, so OnItemActivate
                    // then re-adopts the existing selection instead of value.
                    if (listItems.Contains(value))
                    {
                        this.SelectedIndex = value.Index;
                    }
                    
                    // Restoring the previous item lets OnItemActivate see it as oldItem and
                    // repaint that row before taking the new one from SelectedItem.
                    activeItem = previousItem;
                    this.OnItemActivate(EventArgs.Empty);
                }
            }
        }

        #endregion Properties

        #region Methods (4)

        protected override void OnDrawItem(DrawListItemEventArgs e)
        {
            Rectangle bounds = this.GetItemRect(e.ItemIndex, ItemBoundsPortion.ItemOnly);
            Color backColor = this.BackColor;

            // Example: if row 9 is active, 9 % 8 = 1 gives Green, which is then lightened; an
            // inactive row 4 gets alternateColor instead.
            if (e.ListItem.Equals(activeItem))
            {
                int index = e.ItemIndex % colors.Length;
                backColor = colors[index];
                backColor = GetLightenedColor(backColor);
            }
            else if (e.ItemIndex % 2 == 0)
            {
                backColor = alternateColor;
            }

            e.DrawBackground(backColor);

            // The active row is drawn pushed, in addition to Inactive when the control is
            // disabled.
            bool selected = e.ListItem.Equals(activeItem);

            TextFormatFlags textFlags = TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter;

            ButtonState state = ButtonState.Normal;
            if (this.Enabled == false)
            {
                state = state | ButtonState.Inactive;
            }
            if (selected == true)
            {
                state = state | ButtonState.Pushed;
            }

            ProlinkButtonRenderer.DrawButton(e.Graphics, bounds, e.ListItem.Text, this.Font, textFlags, false, true, state, this.ForeColor);
        }

        protected override void OnDrawSubItem(DrawListSubItemEventArgs e)
        {           
            // Every row's bar uses its palette colour; only the background behind it depends on
            // activation and even/odd index.
            int index = e.ItemIndex % colors.Length;
            Color gradientColor = colors[index];
            Color backColor = this.BackColor;

            if (e.Item.Equals(activeItem))
            {
                backColor = GetLightenedColor(gradientColor);
            }
            else if (e.ItemIndex % 2 == 0)
            {
                backColor = alternateColor;
            }
            
            e.DrawBackground(backColor);
            
            // The gradient bar fills the right third; for a sub-item 90 px wide it is 30 px
            // starting at Right - 30.
            int percentWidth = e.Bounds.Width / 3;
            Rectangle percentBounds = new Rectangle(e.Bounds.Right - percentWidth, e.Bounds.Y, percentWidth, e.Bounds.Height);

            GraphicsEx.DrawGradient(e.Graphics, percentBounds, backColor, gradientColor, FillDirection.LeftToRight);

            // Computes a font size at which the sub-item text fits the whole sub-item bounds, not
            // just the gradient part.
            float fontSize = GraphicsEx.GetTextSizeToFit(e.Graphics, e.SubItem.Text, this.Font, e.Bounds, ContentAlignmentEx.MiddleLeft, 6.0f);
            // A fitted font is created per paint and disposed at the end of the block.
            using (Font percentFont = new Font(this.Font.Name, fontSize, this.Font.Style))
            {
                Color foreColor = this.Enabled == true ? this.ForeColor : SystemColors.GrayText;
                GraphicsEx.DrawString(e.Graphics, e.SubItem.Text, percentFont, foreColor, e.Bounds, ContentAlignmentEx.MiddleCenter);
            }
        }

        protected override void OnItemActivate(EventArgs e)
        {
            ListItem oldItem = activeItem;
            // Adopts the selection as active before repainting, so OnDrawItem and OnDrawSubItem
            // see the new state.
            activeItem = this.SelectedItem;

            if (oldItem != null)
            {
                // Rows already removed from the list are not repainted, since their Index would no
                // longer be valid.
                if (this.listItems.Contains(oldItem) == true)
                {
                    this.UpdateItem(oldItem.Index, ItemBoundsPortion.Entire);    
                }               
            }

            if (activeItem != null)
            {
                if (this.listItems.Contains(activeItem) == true)
                {
                    this.UpdateItem(activeItem.Index, ItemBoundsPortion.Entire);
                }
            }

            base.OnItemActivate(e);
        }
      
        /// <summary>
        /// Keeps the hue, cuts saturation to a quarter and fixes brightness at 0.85; pure Red (hue
        /// 0, saturation 1) becomes hue 0, saturation 0.25, brightness 0.85, a pale pink.
        /// </summary>
        private Color GetLightenedColor(Color color)
        {
            Dorvodor.CE.Drawing.ColorEx ex = Dorvodor.CE.Drawing.ColorEx.FromColor(color);
            float hue = ex.GetHue();
            float saturation = ex.GetSaturation() / 4.0f;
            
            return Dorvodor.CE.Drawing.ColorEx.FromAhsb(hue, saturation, 0.85f).ToColor();
        }
        #endregion Methods

        #region Nested Types (1)
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Releases the designer container when disposing, then the base list.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // GraphList
            // 
            this.FullRowSelect = true;
            this.ResumeLayout(false);

        }

        #endregion
        #endregion
    }
}
