namespace Dorvodor.IQ.AlphaControls
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// A button drawn as an image centred in it: DisabledBackgroundImage while disabled,
    /// ActiveBackgroundImage while pressed, else BackgroundImage (which also stands in for a
    /// missing state image).
    /// </summary>
    public class AlphaImageButton : AlphaControl
    {
        private AlphaImage backgroundImage;
        private AlphaImage activeBackgroundImage;
        private AlphaImage disabledBackgroundImage;
        private bool pressed;

        public new AlphaImage BackgroundImage
        {
            get { return backgroundImage; }
            set { backgroundImage = value; Invalidate(); }
        }

        public AlphaImage ActiveBackgroundImage
        {
            get { return activeBackgroundImage; }
            set { activeBackgroundImage = value; Invalidate(); }
        }

        public AlphaImage DisabledBackgroundImage
        {
            get { return disabledBackgroundImage; }
            set { disabledBackgroundImage = value; Invalidate(); }
        }

        protected override void OnDraw(Graphics graphics)
        {
            // Disabled outranks pressed; a null state image, like the normal state, falls back to
            // BackgroundImage below.
            AlphaImage image = !Enabled ? disabledBackgroundImage : pressed ? activeBackgroundImage : null;
            image = image ?? backgroundImage;
            if (image != null)
            {
                Rectangle area = DrawBounds;
                // Centred in DrawBounds: an area 100 wide and an image 60 wide give an x offset of
                // 20. A larger image gets a negative offset and overflows both sides.
                image.Draw(graphics, new Rectangle(area.X + (area.Width - image.Width) / 2, area.Y + (area.Height - image.Height) / 2, image.Width, image.Height));
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Only the left button shows the pressed image; another button clears it.
            SetPressed(e.Button == MouseButtons.Left);
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Dragging off the control with the button held drops the pressed look, and
                // dragging back restores it.
                SetPressed(ClientRectangle.Contains(e.Location));
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            SetPressed(false);
            base.OnMouseUp(e);
        }

        protected override void OnEnabledChanged(System.EventArgs e)
        {
            // Set directly, not through SetPressed, so the repaint happens even when pressed was
            // already false, since Enabled alone changes the image.
            pressed = false;
            Invalidate();
            base.OnEnabledChanged(e);
        }

        private void SetPressed(bool value)
        {
            // Repaints only on a real change, so mouse moves don't invalidate every time.
            if (pressed != value)
            {
                pressed = value;
                Invalidate();
            }
        }
    }
}
