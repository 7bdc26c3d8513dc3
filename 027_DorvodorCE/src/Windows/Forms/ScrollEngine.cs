namespace Dorvodor.CE.Windows.Forms
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public delegate void ScrollEngineEventHandler(object sender, ScrollEngineEventArgs e);

    public class ScrollEngineEventArgs : EventArgs
    {
        public ScrollEngineEventArgs(int valueX, int valueY)
        {
            ValueX = valueX;
            ValueY = valueY;
        }

        public int ValueX { get; private set; }
        public int ValueY { get; private set; }
    }

    /// <summary>
    /// Turns finger drags into scroll offsets: the content moves with the finger, kept within
    /// ContentSize less ViewportSize. A release within GestureTimeout milliseconds of the last
    /// move flicks the content on, slowing down until it stops.
    /// </summary>
    public class ScrollEngine : IDisposable
    {
        /// <summary>
        /// Both the tick interval and the time unit of velocity: pixels per 30 ms.
        /// </summary>
        private const int FlickInterval = 30;
        /// <summary>
        /// A Windows Forms timer, so flick steps and their Scroll events run on the UI thread.
        /// </summary>
        private readonly Timer flickTimer = new Timer { Interval = FlickInterval };
        private Point value;
        private Point valueAtMouseDown;
        private Point lastMovePoint;
        private int lastMoveTime;
        private PointF velocity;

        public ScrollEngine()
        {
            GestureTimeout = 100;
            flickTimer.Tick += FlickTimer_Tick;
        }

        public event ScrollEngineEventHandler Scroll;

        public Size ContentSize { get; set; }
        public Size ViewportSize { get; set; }
        public int GestureTimeout { get; set; }
        public Point MouseDownPoint { get; private set; }
        public bool MouseMoved { get; private set; }
        public bool Running { get; private set; }

        /// <summary>
        /// True while the content moves: dragged by the finger or flicked on.
        /// </summary>
        public bool Scrolling
        {
            get { return Running && MouseMoved || flickTimer.Enabled; }
        }

        public void OnMouseDown(MouseEventArgs e)
        {
            // A new press stops any flick in progress.
            flickTimer.Stop();
            Running = true;
            MouseMoved = false;
            MouseDownPoint = e.Location;
            lastMovePoint = e.Location;
            lastMoveTime = Environment.TickCount;
            // Dragging is measured from the press point against the offset at the press.
            valueAtMouseDown = value;
            velocity = PointF.Empty;
        }

        public void OnMouseMove(MouseEventArgs e)
        {
            if (!Running)
            {
                return;
            }
            MouseMoved = true;
            int now = Environment.TickCount;
            // At least 1 ms, so two moves in the same tick don't divide by zero.
            int elapsed = Math.Max(1, now - lastMoveTime);
            // Finger moving 6 pixels up in 10 ms gives a Y velocity of 6 / 10 * 30 = 18 pixels per
            // tick. A positive velocity raises the offset.
            velocity = new PointF((float)(lastMovePoint.X - e.X) / elapsed * FlickInterval, (float)(lastMovePoint.Y - e.Y) / elapsed * FlickInterval);
            lastMovePoint = e.Location;
            lastMoveTime = now;
            // Offset 100, pressed at Y 200, now at Y 150: scrolls to 150.
            ScrollTo(valueAtMouseDown.X + MouseDownPoint.X - e.X, valueAtMouseDown.Y + MouseDownPoint.Y - e.Y);
        }

        public void OnMouseUp(MouseEventArgs e)
        {
            // A finger held still longer than GestureTimeout before release ends without a flick.
            if (Running && MouseMoved && Environment.TickCount - lastMoveTime <= GestureTimeout)
            {
                flickTimer.Start();
            }
            Running = false;
        }

        public void Dispose()
        {
            flickTimer.Dispose();
        }

        private void FlickTimer_Tick(object sender, EventArgs e)
        {
            // Each tick keeps 90% of the speed: 18 drops below 1 after 28 ticks, about 840 ms.
            // Steps are truncated toward zero. The flick also stops at the edge, when nothing
            // moves.
            velocity = new PointF(velocity.X * 0.9f, velocity.Y * 0.9f);
            if (Math.Abs(velocity.X) < 1f && Math.Abs(velocity.Y) < 1f || !ScrollTo(value.X + (int)velocity.X, value.Y + (int)velocity.Y))
            {
                flickTimer.Stop();
            }
        }

        /// <summary>
        /// Moves to the offset, kept within the scrollable range; false when nothing moved.
        /// </summary>
        public bool ScrollTo(int x, int y)
        {
            // Content 800 and viewport 300 allow 0 to 500. Content smaller than the viewport gives
            // a negative upper bound, and the offset stays 0.
            Point next = new Point(
                Math.Max(0, Math.Min(x, ContentSize.Width - ViewportSize.Width)),
                Math.Max(0, Math.Min(y, ContentSize.Height - ViewportSize.Height)));
            // No Scroll event is raised when clamping leaves the offset unchanged.
            if (next == value)
            {
                return false;
            }
            value = next;
            Scroll?.Invoke(this, new ScrollEngineEventArgs(value.X, value.Y));
            return true;
        }
    }
}
