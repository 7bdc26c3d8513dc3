/*
 * Draws a pageable list of category buttons and marks the selected one with a colored strip along
 * its right edge. OnDrawItem renders each item through ProlinkButtonRenderer and splits its text
 * at the first newline into a main line and a smaller bold sub line. IndicatorColor supplies the
 * strip color and repaints the list when it changes. ScrollByPage moves TopIndex forward one
 * screen and wraps to the top. The two GetNextPage methods report, as 1-based numbers, the range
 * of items the next page will show, using the same wrap rule.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Dorvodor.Prolink.Controls
{
    public class CategoryList : List
    {
        #region Instance Variables

        /// <summary>
        /// Width in pixels of the strip kept free on the right of every item, where the selection
        /// indicator is painted.
        /// </summary>
        private const int IndicatorWidth = 10;
        /// <summary>
        /// Inset applied to all four sides of the button bounds to get the area the text may use.
        /// </summary>
        private const int Padding = 6;
        private Color indicatorColor;

        private System.ComponentModel.IContainer components;

        #endregion

        public CategoryList()
            : base()
        {
            InitializeComponent();

            // initialize indicator color
            indicatorColor = Color.Empty;
        }


        public Color IndicatorColor
        {
            get { return indicatorColor; }
            set
            {
                // Repaints only on a real change, so assigning the same color again causes no
                // redraw.
                if (indicatorColor != value)
                {
                    indicatorColor = value;
                    Invalidate();
                }
            }
        }

        #region Scrolling

            /// <summary>
        /// Scrolls List by one page of items
        /// </summary>
        public void ScrollByPage()
        {
            // determine TopIndex of next page
            int topIndex = TopIndex + this.ViewableItemCount;

            // Wraps to the first item when the next page would start at or past the end. For
            // example, TopIndex 8 with 5 viewable items and 12 items gives 13, which wraps to 0.
            if (topIndex >= listItems.Count)
            {
                topIndex = 0;
            }

            // scroll
            TopIndex = topIndex;
        }

        /// <summary>
        /// Returns the item number that is the first visible item after scrolling by one
        /// page
        /// </summary>
        /// <returns></returns>
        public int GetNextPageStartIndex()
        {
            int numItems = this.ViewableItemCount;
            int count = listItems.Count;
            // Adds one to turn the zero-based TopIndex into a 1-based item number. For example,
            // TopIndex 0 with 5 viewable items gives 6.
            int startIndex = TopIndex + numItems+1;

            // Matches the wrap rule in ScrollByPage: a start number past the item count means the
            // page wraps to the top, reported as item 1.
            if (startIndex > count)
            {
                startIndex = 1;
            }

            return startIndex;
        }

        /// <summary>
        /// Returns the item number that is the last visible item after scrolling by one
        /// page
        /// </summary>
        /// <returns></returns>
        public int GetNextPageEndIndex()
        {
            int numItems = this.ViewableItemCount;
            int count = listItems.Count;
            int startIndex = GetNextPageStartIndex();
            // Clamps a partial last page to the item count. For example, TopIndex 5 with 5
            // viewable items and 12 items gives start 11 and end 15, which is clamped to 12.
            int endIndex = startIndex + numItems-1;

            if (endIndex > count)
            {
                endIndex = count;
            }

            return endIndex;
        }
        #endregion

 
        protected override void OnDrawItem(DrawListItemEventArgs e)
        {
            // Narrows the item by IndicatorWidth so the button leaves the right-hand strip free
            // for the selection indicator.
            Rectangle bounds = new Rectangle(e.Bounds.X, e.Bounds.Y,
                e.Bounds.Width - IndicatorWidth, e.Bounds.Height);

            // calculate text rectangle
            Rectangle textRect = bounds;
            // For example, a 200x40 item gives a 190x40 button and a 178x28 text area starting 6
            // pixels in from its corner.
            textRect.Inflate ( -Padding, -Padding);

            // draw background
            e.DrawBackground(BackColor);

            // determine text alignment flags
            Dorvodor.CE.Windows.Forms.TextFormatFlags alignmentFlags = 
                Dorvodor.CE.Windows.Forms.TextFormatFlags.VerticalCenter|
                Dorvodor.CE.Windows.Forms.TextFormatFlags.HorizontalCenter|
                Dorvodor.CE.Windows.Forms.TextFormatFlags.WordBreak|
                Dorvodor.CE.Windows.Forms.TextFormatFlags.NoPrefix;

            // determine if item is selected
            bool selected = (e.State & ListItemStates.Selected) == ListItemStates.Selected;

            // determine button state
            Dorvodor.CE.Windows.Forms.ButtonState buttonState = Dorvodor.CE.Windows.Forms.ButtonState.Normal;

            // The flags combine, so a selected item in a disabled list is drawn both pushed and
            // inactive.
            if (!this.Enabled)
                buttonState |= Dorvodor.CE.Windows.Forms.ButtonState.Inactive;

            if (selected)
                buttonState |= Dorvodor.CE.Windows.Forms.ButtonState.Pushed;

            // split the text around the first new line into the 
            // main and sub text
            string[] textStrings = new string[2];
            int newLineIndex = e.ListItem.Text.IndexOf(Dorvodor.CE.EnvironmentEx.NewLine);
            if (newLineIndex != -1)
            {
                textStrings[0] = e.ListItem.Text.Substring(0, newLineIndex);
                // Starts the sub text two characters after the newline index, skipping the
                // separator itself.
                textStrings[1] = e.ListItem.Text.Substring(newLineIndex + 2, 
                    e.ListItem.Text.Length - (newLineIndex + 2));
            }
            else
            {
                textStrings[0] = e.ListItem.Text;
            }


            if (textStrings.Length > 1)
            {
                // draw button
                ProlinkButtonRenderer.DrawButton(e.Graphics, bounds, null, this.Font, 
                    alignmentFlags, false, true, 
                    buttonState, this.ForeColor);


                // draw text
                Font subTextFont = new Font(this.Font.Name, this.Font.Size-6, FontStyle.Bold);

                Size textSize = new Size(textRect.Width, textRect.Height);
                // Both lines are measured with word wrap against the full text area, so a long
                // line can take several rows and push the other line down.
                Size mainTextSize = Dorvodor.CE.Windows.Forms.TextRenderer.MeasureText(e.Graphics, textStrings[0], this.Font, textSize,
                    Dorvodor.CE.Windows.Forms.TextFormatFlags.WordBreak | Dorvodor.CE.Windows.Forms.TextFormatFlags.NoPrefix  );

                Size subTextSize = Dorvodor.CE.Windows.Forms.TextRenderer.MeasureText(e.Graphics, textStrings[1], subTextFont, textSize,
                    Dorvodor.CE.Windows.Forms.TextFormatFlags.WordBreak | Dorvodor.CE.Windows.Forms.TextFormatFlags.NoPrefix );

                // Half of the vertical space left after both text blocks. For example, a 28-pixel
                // area with a 14-pixel main line and a 10-pixel sub line gives an offset of 2.
                int offset = ( textRect.Height - mainTextSize.Height - subTextSize.Height)/2;

                // The main line is drawn bottom-aligned in this rectangle, so the offset becomes
                // space above it. With the numbers above, the rectangle is 16 pixels tall and the
                // text sits on its lower edge.
                Rectangle mainTextRect = new Rectangle(textRect.X, textRect.Y, textRect.Width, offset + mainTextSize.Height);
                // The sub text starts one pixel below the main rectangle and takes the remaining
                // height, 12 pixels in the example.
                Rectangle subTextRect = new Rectangle(textRect.X, mainTextRect.Bottom+1, textRect.Width, 
                    textRect.Height - mainTextRect.Height);

                // determine text color
                Color textColor = this.ForeColor;

                // Moves both text rectangles one pixel down and right so the text follows the
                // pressed look of the button.
                if ((buttonState & Dorvodor.CE.Windows.Forms.ButtonState.Pushed) == Dorvodor.CE.Windows.Forms.ButtonState.Pushed)
                {
                    mainTextRect.X += 1;
                    mainTextRect.Y += 1;
                    subTextRect.X += 1;
                    subTextRect.Y += 1;
                }

                if ((buttonState & Dorvodor.CE.Windows.Forms.ButtonState.Inactive) == Dorvodor.CE.Windows.Forms.ButtonState.Inactive)
                {
                    textColor = SystemColors.GrayText;
                }



                // draw main text
                Dorvodor.CE.Windows.Forms.TextRenderer.DrawText(e.Graphics, textStrings[0], this.Font, 
                    mainTextRect,
                    textColor, Dorvodor.CE.Windows.Forms.TextFormatFlags.HorizontalCenter | 
                    Dorvodor.CE.Windows.Forms.TextFormatFlags.Bottom | Dorvodor.CE.Windows.Forms.TextFormatFlags.WordBreak |
                    Dorvodor.CE.Windows.Forms.TextFormatFlags.NoPrefix );

                // draw sub text
                Dorvodor.CE.Windows.Forms.TextRenderer.DrawText(e.Graphics, textStrings[1], subTextFont, subTextRect, 
                    textColor, Dorvodor.CE.Windows.Forms.TextFormatFlags.HorizontalCenter| 
                    Dorvodor.CE.Windows.Forms.TextFormatFlags.WordBreak | Dorvodor.CE.Windows.Forms.TextFormatFlags.NoPrefix);

                // The sub text font is created on every draw of this branch, so it is disposed
                // here once both lines are drawn.
                subTextFont.Dispose();
            }
            else if (textStrings.Length > 0)
            {
                // draw button
                ProlinkButtonRenderer.DrawButton(e.Graphics, bounds, null, this.Font, 
                    alignmentFlags, false, true, 
                    buttonState, this.ForeColor);

            }

            if (selected)
            {
                // draw selection indicator
                using (SolidBrush brush = new SolidBrush(indicatorColor))
                {
                    // Fills the strip between the narrowed bounds and the item's right edge, which
                    // is exactly IndicatorWidth wide, inset two pixels from the top and bottom.
                    e.Graphics.FillRectangle(brush, bounds.Right, bounds.Top + 2,
                        e.Bounds.Width - bounds.Width, e.Bounds.Height - 4);
                }
            }
        }


        #region Component Designer generated code

        /// <summary>
        /// Disposes the designer container first and then lets the base list release its own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if(components != null)
                    components.Dispose();
            }
            
            base.Dispose(disposing);
        }
                
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

    }
}
