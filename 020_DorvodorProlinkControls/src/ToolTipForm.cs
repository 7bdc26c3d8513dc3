namespace Dorvodor.Prolink.Controls
{
    using Dorvodor.CE.Drawing;
    using Dorvodor.CE.Windows.Forms;
    using Dorvodor.CE.Windows.Win32;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using TextFormatFlags = Dorvodor.CE.Windows.Forms.TextFormatFlags;
    using TextRenderer = Dorvodor.CE.Windows.Forms.TextRenderer;

    internal class ToolTipForm : Form
    {
        // Methods
        public ToolTipForm()
        {
            // InitializeComponent runs first so that colours, border style and manual positioning
            // are in place before the title font is set and the window handle is read.
            this.InitializeComponent();
            this.TitleFont = new Font("Tahoma", 10f, FontStyle.Bold);
            // Reading base.Handle here makes sure the native window exists, so its extended style
            // can be changed through Win32Window before the form is first shown.
            Win32Window.UpdateWindowStyleExtended(base.Handle, 0, 0xC000000);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Keeps hue and brightness and divides saturation by three, giving a paler tint of the
        /// same colour: a saturation of 0.6 becomes 0.2. OnPaint uses it for the top of the
        /// background gradient.
        /// </summary>
        private static Color GetLightenedColor(Color color)
        {
            ColorEx ex = ColorEx.FromColor(color);
            float hue = ex.GetHue();
            float saturation = ex.GetSaturation() / 3f;
            float brightness = ex.GetBrightness();
            return ColorEx.FromAhsb(hue, saturation, brightness).ToColor();
        }

        /// <summary>
        /// Stops and disposes the auto-hide timer before hiding, so a pending tick cannot fire
        /// after the tip is gone. Hiding through a click or the timer also runs this path.
        /// </summary>
        public void Hide()
        {
            this.StopTimer();
            base.Hide();
        }

        private void InitializeComponent()
        {
            base.SuspendLayout();
            base.AutoScaleDimensions = new SizeF(96f, 96f);
            base.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = SystemColors.Info;
            base.ClientSize = new Size(100, 20);
            base.ControlBox = false;
            this.ForeColor = SystemColors.InfoText;
            base.FormBorderStyle = FormBorderStyle.None;
            base.StartPosition = FormStartPosition.Manual;
            base.Name = "ToolTipForm";
            this.Text = "ToolTip";
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Any click on the tip dismisses it.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            this.Hide();
            base.OnClick(e);
        }

        /// <summary>
        /// Draws everything into an off-screen bitmap the size of the whole form and then copies
        /// only the clip rectangle to the screen, so repaints do not flicker.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            using (Bitmap image = new Bitmap(base.Width, base.Height))
            {
                using (Graphics graphics = Graphics.FromImage(image))
                {
                    GraphicsEx.DrawGradient(graphics, base.ClientRectangle, GetLightenedColor(this.BackColor), this.BackColor, FillDirection.TopToBottom);
                    using (Pen pen = new Pen(Color.Black, 2f))
                    {
                        // A 2-pixel pen centred on (1,1) with size Width-3 by Height-3 keeps the
                        // whole border inside the form's edges.
                        graphics.DrawRectangle(pen, 1, 1, base.Width - 3, base.Height - 3);
                    }

                    // Both title and body wrap at 70% of the primary screen's working width: on a
                    // 240-pixel-wide working area, lines break at 168 pixels.
                    int wrapWidth = (int) (Screen.PrimaryScreen.WorkingArea.Width * 0.7);
                    TextFormatFlags flags = TextFormatFlags.Left | TextFormatFlags.NoPrefix | TextFormatFlags.WordBreak;
                    Size titleSize = TextRenderer.MeasureText(graphics, this.title, this.titleFont, new Size(wrapWidth, 0), flags);
                    Rectangle bounds = new Rectangle(PaddingBorder, PaddingBorder, titleSize.Width, titleSize.Height);
                    TextRenderer.DrawText(graphics, this.title, this.titleFont, bounds, this.ForeColor, flags);

                    Size textSize = TextRenderer.MeasureText(graphics, this.Text, this.Font, new Size(wrapWidth, 0), flags);
                    // The body starts below the title, separated by PaddingTitle, with both blocks
                    // inset by PaddingBorder from the left and top.
                    Rectangle textBounds = new Rectangle(PaddingBorder, PaddingBorder + bounds.Height + PaddingTitle, textSize.Width, textSize.Height);
                    TextRenderer.DrawText(graphics, this.Text, this.Font, textBounds, this.ForeColor, flags);
                    e.Graphics.DrawImage(image, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);
                }
            }

            base.OnPaint(e);
        }

        /// <summary>
        /// Left empty on purpose, because OnPaint covers the whole client area with the gradient
        /// and erasing it first would only cause flicker.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        /// <summary>
        /// Moves the tip left or up only when it would overrun the right or bottom edge of the
        /// working area. For example, with X=200, a width of 100 and a right edge of 240, X becomes
        /// 140. The left and top edges are not checked. It depends on Size already being final.
        /// </summary>
        private void Reposition()
        {
            Point location = base.Location;
            Screen primaryScreen = Screen.PrimaryScreen;
            if ((base.Location.X + base.Size.Width) > primaryScreen.WorkingArea.Right)
            {
                location.X = primaryScreen.WorkingArea.Right - base.Size.Width;
            }

            if ((base.Location.Y + base.Size.Height) > primaryScreen.WorkingArea.Bottom)
            {
                location.Y = primaryScreen.WorkingArea.Bottom - base.Size.Height;
            }

            base.Location = location;
        }

        /// <summary>
        /// Sizes the form to fit the title and body: the width is the wider of the two plus
        /// PaddingBorder on each side. The height is 8 + title + 5 + body + 8, so a 14-pixel title
        /// and a 30-pixel body give 65.
        /// </summary>
        private void SetToolTipText(string text)
        {
            this.Text = text;
            using (Graphics graphics = base.CreateGraphics())
            {
                int wrapWidth = (int) (Screen.PrimaryScreen.WorkingArea.Width * 0.7);
                TextFormatFlags flags = TextFormatFlags.Left | TextFormatFlags.NoPrefix | TextFormatFlags.WordBreak;
                Size titleSize = TextRenderer.MeasureText(graphics, this.title, this.titleFont, new Size(wrapWidth, 20), flags);
                Size textSize = TextRenderer.MeasureText(graphics, text, this.Font, new Size(wrapWidth, 20), flags);
                int contentWidth = Math.Max(titleSize.Width, textSize.Width);
                base.Size = new Size(PaddingBorder + contentWidth + PaddingBorder, ((PaddingBorder + titleSize.Height) + PaddingTitle) + textSize.Height + PaddingBorder);
            }
        }

        private void SetTrackPosition(int pointX, int pointY)
        {
            base.Location = new Point(pointX, pointY);
        }

        /// <summary>
        /// This overload always passes a duration of 0, so no timer starts and the tip stays until
        /// it is clicked or Hide is called.
        /// </summary>
        public void Show(string text, Form control, int x, int y)
        {
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }

            // x and y are offsets from the control's client-area origin, converted to screen
            // coordinates.
            Rectangle rectangle = control.RectangleToScreen(control.ClientRectangle);
            int pointX = rectangle.Left + x;
            int pointY = rectangle.Top + y;
            this.SetTrackPosition(pointX, pointY);
            this.ShowToolTip(text, control, 0);
        }

        public void Show(string text, Control control, int x, int y, int duration)
        {
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }

            // A duration of 0 is accepted and means the tip never hides by itself.
            if (duration < 0)
            {
                throw new ArgumentOutOfRangeException("duration");
            }

            Rectangle rectangle = control.RectangleToScreen(control.ClientRectangle);
            int pointX = rectangle.Left + x;
            int pointY = rectangle.Top + y;
            this.SetTrackPosition(pointX, pointY);
            this.ShowToolTip(text, control, duration);
        }

        /// <summary>
        /// The order matters: the text sets the size, Reposition needs that size, and the timer
        /// starts only once the tip is visible.
        /// </summary>
        private void ShowToolTip(string text, Control control, int duration)
        {
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }

            this.SetToolTipText(text);
            this.Reposition();
            base.Show();
            if (duration > 0)
            {
                this.StartTimer(control, duration);
            }
        }

        /// <summary>
        /// A timer that already exists is reused, so repeated calls do not attach extra Tick
        /// handlers. StopTimer discards it, and the next call creates a new one.
        /// </summary>
        private void StartTimer(Control control, int interval)
        {
            if (this.timer == null)
            {
                this.timer = new Timer();
                this.timer.Tick += new EventHandler(this.TimerHandler);
            }

            this.timer.Interval = interval;
            this.timer.Enabled = true;
        }

        private void StopTimer()
        {
            if (this.timer != null)
            {
                this.timer.Enabled = false;
                this.timer.Dispose();
                this.timer = null;
            }
        }

        private void TimerHandler(object sender, EventArgs e)
        {
            this.Hide();
        }

        // Properties
        public string Title
        {
            get
            {
                // A null title reads back as an empty string.
                if (this.title == null)
                {
                    return string.Empty;
                }

                return this.title;
            }
            set
            {
                this.title = value;
            }
        }

        public Font TitleFont
        {
            get
            {
                return this.titleFont;
            }
            set
            {
                this.titleFont = value;
            }
        }

        // Fields
        private const int PaddingBorder = 8;
        /// <summary>
        /// Vertical gap between the title block and the body text.
        /// </summary>
        private const int PaddingTitle = 5;
        private IContainer components;
        private string title;
        private Font titleFont;
        /// <summary>
        /// Set only while an auto-hide countdown exists; StopTimer returns it to null.
        /// </summary>
        private Timer timer;
    }
}
