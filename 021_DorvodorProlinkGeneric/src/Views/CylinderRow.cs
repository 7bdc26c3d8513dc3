using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dorvodor.Prolink.Generic.Views
{
    /// <summary>
    /// One injector row of the cutout view: a cut mark, the injector label and its minimum,
    /// average and maximum readings, in the columns of the view's header labels.
    /// </summary>
    public class CylinderRow : Control
    {
        private static readonly int[] columns = { 0, 57, 189, 297, 414, 522 };

        private bool cylinderDisabled;
        private string average = string.Empty;
        private string minimum = string.Empty;
        private string maximum = string.Empty;

        public CylinderRow()
        {
            Font = new Font("Arial", 14F, FontStyle.Regular);
        }

        /// <summary>True while the injector is cut; the row then shows the cut mark.</summary>
        public bool CylinderDisabled
        {
            get { return cylinderDisabled; }
            set
            {
                cylinderDisabled = value;
                Invalidate();
            }
        }

        public void SetAttributes(string average, string min, string max)
        {
            this.average = average ?? string.Empty;
            minimum = min ?? string.Empty;
            maximum = max ?? string.Empty;
            Invalidate();
        }

        /// <summary>Clears the readings; the cut state stays.</summary>
        public void Reset()
        {
            SetAttributes(string.Empty, string.Empty, string.Empty);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            string[] cells = { cylinderDisabled ? "X" : string.Empty, Text, minimum, average, maximum };
            using (StringFormat format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            using (Brush mark = new SolidBrush(Color.Red))
            using (Brush text = new SolidBrush(Enabled ? ForeColor : SystemColors.GrayText))
            {
                for (int i = 0; i < cells.Length; i++)
                {
                    Rectangle cell = new Rectangle(columns[i], 0, columns[i + 1] - columns[i], Height);
                    e.Graphics.DrawString(cells[i], Font, i == 0 ? mark : text, cell, format);
                }
            }
        }
    }
}
