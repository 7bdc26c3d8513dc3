/*
 * Paints a flat button: fills the bounds with the back color, adds a one-pixel border unless the
 * border color is Transparent, then draws the text inset 4 pixels, gray whenever the state
 * includes Inactive.
 */
using System.Drawing;
using Dorvodor.IQ.TouchControls;
using Dorvodor.CE.Windows.Forms;

namespace Dorvodor.Prolink.Controls
{
  public class MarketButtonRenderer
  {
    public static void DrawButton( Graphics g, Rectangle bounds, string buttonText, Font font, TextFormatFlags flags, bool focused, ButtonState state, Color backColor, Color foreColor, Color borderColor )
    {
      Color actualForeColor = ( state & ButtonState.Inactive ) == ButtonState.Inactive ? SystemColors.GrayText : foreColor;
      
      using ( var b = new SolidBrush( backColor ) )
      {
        g.FillRectangle(b, bounds);
      }
      
      // Draw border if not transparent
      if ( borderColor != Color.Transparent )
      {
        using ( var p = new Pen( borderColor ) )
        {
          g.DrawRectangle( p, bounds.X, bounds.Y, bounds.Width-1, bounds.Height-1 );
        }
      }
      
      bounds.Inflate( -4, -4 );
      
      // Only a state exactly equal to Pushed nudges the text one pixel right and down; combined
      // flags keep it in place.
      if ( state == ButtonState.Pushed ) 
      {
        bounds.X += 1;
        bounds.Y += 1;
      }
      
      TextRenderer.DrawText(g, buttonText, font, bounds, actualForeColor, flags);
    }
  }
}
