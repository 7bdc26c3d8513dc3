/*
 * Shows a waiting animation beside or above a text, painting through an off-screen bitmap. A 250
 * ms timer steps a frame index through eight frames and invalidates, and OnPaint lays out the
 * pinwheel and text, draws both into the bitmap and copies the invalid part to the screen. Frames
 * are loaded from embedded PNG resources only when the platform is not Win32NT; there an orange
 * circle is drawn instead, and DrawPinwheel makes the same check. The bitmap is recreated on each
 * resize and released together with the frames in Dispose.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.IQ.AlphaControls;
using Dorvodor.CE.Windows.Forms;
using Dorvodor.Prolink.Controls.Properties;
using TextRenderer = Dorvodor.CE.Windows.Forms.TextRenderer;
using TextFormatFlags = Dorvodor.CE.Windows.Forms.TextFormatFlags;

namespace Dorvodor.Prolink.Controls
{
  public class ProlinkPinWheelWithText : Control
  {
    const int DefaultPinwheelHeight = 24;
    const int DefaultPinwheelWidth = 24;
    const int Padding = 8;
    
    /// <summary>
    /// Eight frames; every entry stays null on Win32NT.
    /// </summary>
    AlphaImage[] waitingImages;
    Size waitingSize = Resources.Waiting_1.Size;
    /// <summary>
    /// Frame index 0 to 7, advanced only by the timer tick.
    /// </summary>
    int waitingStep;
    
    /// <summary>
    /// Created in OnResize; OnPaint draws into it before copying to the screen.
    /// </summary>
    Bitmap buffer;
    Orientation orientation = Orientation.Horizontal;
    Size pinwheelSize;

    IContainer components;
    private Timer timerUpdate;
    
    public ProlinkPinWheelWithText()
    {

      InitializeComponent();
      waitingImages = new AlphaImage[8];
      if ( Environment.OSVersion.Platform != PlatformID.Win32NT )
      {
        waitingImages[0] = AlphaImage.CreateFromResource( "Dorvodor.Prolink.Controls.Resources.Waiting 1.png" );
        waitingImages[1] = AlphaImage.CreateFromResource( "Dorvodor.Prolink.Controls.Resources.Waiting 2.png" );
        waitingImages[2] = AlphaImage.CreateFromResource( "Dorvodor.Prolink.Controls.Resources.Waiting 3.png" );
        waitingImages[3] = AlphaImage.CreateFromResource( "Dorvodor.Prolink.Controls.Resources.Waiting 4.png" );
        waitingImages[4] = AlphaImage.CreateFromResource( "Dorvodor.Prolink.Controls.Resources.Waiting 5.png" );
        waitingImages[5] = AlphaImage.CreateFromResource( "Dorvodor.Prolink.Controls.Resources.Waiting 6.png" );
        waitingImages[6] = AlphaImage.CreateFromResource( "Dorvodor.Prolink.Controls.Resources.Waiting 7.png" );
        waitingImages[7] = AlphaImage.CreateFromResource( "Dorvodor.Prolink.Controls.Resources.Waiting 8.png" );
      }
      pinwheelSize = new Size( DefaultPinwheelWidth, DefaultPinwheelHeight );
      TabStop = false;
    }

    /// <summary>
    /// The timer's Enabled flag is the animation state; changing it repaints so the pinwheel
    /// appears or disappears at once.
    /// </summary>
    [Browsable( true )]
    public bool Animating
    {
      get { return timerUpdate.Enabled; }
      set
      {
        if ( timerUpdate.Enabled != value )
        {
          timerUpdate.Enabled = value;
          Invalidate();
        }
      }
    }

    public Orientation Orientation
    {
      get { return orientation; }
      set
      {
        if ( orientation != value )
        {
          orientation = value;
          Invalidate();
        }
      }
    }

    public Size PinwheelSize
    {
      get { return pinwheelSize; }
      set
      {
        if ( pinwheelSize != value )
        {
          pinwheelSize = value;
          Invalidate();
        }
      }
    }

    /// <summary>
    /// Unlike Animating, these set the timer without Invalidate, so the visible change waits for
    /// the next tick or repaint.
    /// </summary>
    public void StartAnimation()
    {
      timerUpdate.Enabled = true;
    }

    public void StopAnimation()
    {
      timerUpdate.Enabled = false;
    }
    
    protected override void OnPaint( PaintEventArgs e )
    {
      using ( Graphics g = Graphics.FromImage( buffer ) )
      {
        using ( Brush b = new SolidBrush( BackColor ) )
        {
          g.FillRectangle( b, ClientRectangle );

          Rectangle pinwheelBounds = Rectangle.Empty;
          Rectangle textBounds = Rectangle.Empty;
          
          // Bottom keeps the text against the lower edge of its box in both layouts.
          var flags = TextFormatFlags.Bottom | TextFormatFlags.WordBreak;
          
          if ( orientation == Orientation.Horizontal )
          {
            flags |= TextFormatFlags.Left;
            
            // For a 200 by 40 client and a 100-pixel-wide text: the pinwheel X is (200 - 24 - 8 -
            // 100) / 2 = 34 and Y is (40 - 24) / 2 = 8, and the text starts at 34 + 24 + 8 = 66,
            // so pinwheel, gap and text are centered as one group.
            var bounds1 = new Size( ClientRectangle.Width - Padding - PinwheelSize.Width, ClientRectangle.Height );
            var bounds2 = TextRenderer.MeasureText( g, Text, Font, bounds1, flags );
            pinwheelBounds = new Rectangle( (ClientRectangle.Width - PinwheelSize.Width - Padding - bounds2.Width ) / 2, 
              ( ClientRectangle.Height - PinwheelSize.Height ) / 2, 
              PinwheelSize.Width,
              PinwheelSize.Height );
            textBounds = new Rectangle( pinwheelBounds.Right + Padding, 0, bounds1.Width, ClientRectangle.Height );
          }
          else
          {
            flags |= TextFormatFlags.HorizontalCenter;
            
            var bounds1 = new Size( ClientRectangle.Width, ClientRectangle.Height - Padding - PinwheelSize.Height );
            var bounds2 = TextRenderer.MeasureText( g, Text, Font, bounds1, flags );
            // For a 100 by 80 client and 20-pixel-high text: the pinwheel is at 38,14, the text
            // box starts at 46 and is 80 - 38 - 8 = 34 high.
            pinwheelBounds = new Rectangle( (ClientRectangle.Width - PinwheelSize.Width) / 2, 
              ( ClientRectangle.Height - Padding - PinwheelSize.Height - bounds2.Height ) / 2,
              PinwheelSize.Width, 
              PinwheelSize.Height );
            textBounds = new Rectangle( 0, pinwheelBounds.Bottom + Padding, ClientRectangle.Width, ClientRectangle.Height - pinwheelBounds.Bottom - Padding );
          }

          // The pinwheel appears only while animating; the text is always drawn.
          if ( timerUpdate.Enabled )
          {
            DrawPinwheel( g, pinwheelBounds );
          }

          TextRenderer.DrawText( g, Text, Font, textBounds, ForeColor, flags );
          
          // Only the clipped region is copied from the bitmap to the screen.
          e.Graphics.DrawImage( buffer, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel );
        }        
      }
      
      base.OnPaint( e );
    }
    
    /// <summary>
    /// OnPaint fills the whole bitmap with BackColor, so painting the background here as well is
    /// not needed.
    /// </summary>
    protected override void OnPaintBackground( PaintEventArgs e )
    {
      // Do nothing
    }
    
    protected override void OnParentChanged(EventArgs e)
    {
      // Copy the background color from the parent control
      if (this.Parent != null)
      {
        // The parent's color is copied once when attached; later changes on the parent are not
        // followed.
        this.BackColor = Parent.BackColor;
      }
      
      base.OnParentChanged (e);
    }

    protected override void OnResize(EventArgs e)
    {
      base.OnResize (e);
      
      // Size of the drawing buffer has changed, resize it as well
      if (buffer != null)
      {
        buffer.Dispose();
      }
      
      // The bitmap always matches the control's current size.
      buffer = new Bitmap( Width, Height );
    }

    void DrawPinwheel( Graphics graphics, Rectangle bounds )
    {
      if ( Environment.OSVersion.Platform != PlatformID.Win32NT )
      {
        waitingImages[waitingStep].Draw( graphics, bounds );
      }
      else
      {
        using ( var p = new Pen( Color.Orange, 2f ) )
        {
          graphics.DrawEllipse(p, bounds );
        }
      }
    }

    void OnTimerUpdateTick( object sender, EventArgs e )
    {
      waitingStep++;
      // Wraps after the eighth frame to match the array length.
      if ( waitingStep == 8 ) waitingStep = 0;
      Invalidate();
    }

    /// <summary>
    /// The reset and should-serialize pair tell the designer that Horizontal is the default and is
    /// left out of generated code.
    /// </summary>
    void ResetOrientation()
    {
      Orientation = Orientation.Horizontal;
    }

    bool ShouldSerializeOrientation()
    {
      return Orientation != Orientation.Horizontal;
    }

    protected override void Dispose( bool disposing )
    {
      if ( disposing )
      {
        // Frames that were never loaded, as on Win32NT, are skipped.
        if ( buffer != null ) buffer.Dispose();
        foreach ( var img in waitingImages )
        {
          if ( img != null ) img.Dispose();
        }
      }

      if ( disposing && ( components != null ) )
        components.Dispose();
      
      base.Dispose( disposing );
    }

    /// <summary>
    /// The timer is created disabled with a 250 ms interval, four frames a second and a full cycle
    /// every 2 seconds.
    /// </summary>
    private void InitializeComponent()
    {
      this.timerUpdate = new System.Windows.Forms.Timer();
      this.SuspendLayout();
      // 
      // timerUpdate
      // 
      this.timerUpdate.Interval = 250;
      this.timerUpdate.Tick += new System.EventHandler( this.OnTimerUpdateTick );
      this.ResumeLayout( false );

    }
  }
}
