/*
 * Draws a red button with a three-pixel bevel and clips its window to a shape with stepped
 * corners. Painting fills the inset face, then draws the bevel lines, then draws the centered
 * text. While MouseIsDown, the top-left and bottom-right bevel colors swap and the text moves one
 * pixel, so the button looks pressed in. The window region is rebuilt from Width and Height on
 * each resize.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

using Dorvodor.CE.Drawing;
using Dorvodor.CE.Windows.Forms;
using TextFormatFlags = Dorvodor.CE.Windows.Forms.TextFormatFlags;
using TextRenderer = Dorvodor.CE.Windows.Forms.TextRenderer;
namespace Dorvodor.Prolink.Controls
{
  public class FaultButton : ProlinkButtonBase
  {
    #region fields

    Size size;

    #endregion

    #region ctor

    public FaultButton()
    {
      InitializeComponent();
      size = Size.Empty;
    }

    #endregion

    #region methods
    ///<summary>
    ///Paint the button background
    ///</summary>
    ///<param name="e">Pain event handle</param>
    protected override void OnPaintButton(PaintEventArgs e)
    {
      base.OnPaintButton(e);
      
      // Both branches give the same color, so the face is one flat fill in either state.
      Color gradientUpper = MouseIsDown ? Color.FromArgb(225, 60, 18) : Color.FromArgb(225, 60, 18);
      Color gradientLower = MouseIsDown ? Color.FromArgb(225, 60, 18) : Color.FromArgb(225, 60, 18);
      // c1–c3 color the outer, middle and inner top and left lines, and c4–c6 the bottom and right
      // ones; pressing swaps the two sets.
      Color c1 = MouseIsDown ? Color.FromArgb(0, 0, 0) : Color.FromArgb(221, 173, 161);
      Color c2 = MouseIsDown ? Color.FromArgb(122, 32, 9) : Color.FromArgb(224, 116, 89);
      Color c3 = MouseIsDown ? Color.FromArgb(173, 45, 13) : Color.FromArgb(224, 80, 44);
      Color c4 = MouseIsDown ? Color.FromArgb(221, 173, 161) : Color.FromArgb(0, 0, 0);
      Color c5 = MouseIsDown ? Color.FromArgb(224, 116, 89) : Color.FromArgb(122, 32, 9);
      Color c6 = MouseIsDown ? Color.FromArgb(224, 80, 44) : Color.FromArgb(173, 45, 13);

      Rectangle inner = ClientRectangle;
      // The face is inset by three pixels, leaving the edge for the bevel; for example, a 60×30
      // button gets a 54×24 face at (3,3).
      inner.Inflate(-3, -3);

      

      GraphicsEx.DrawGradient(e.Graphics, inner, gradientUpper, gradientLower, FillDirection.Vertical);

      using(Pen border1 = new Pen(c1))
      {
        // The outer lines stop two pixels short of each corner, which are the pixels UpdateRegion
        // removes.
        e.Graphics.DrawLine(border1, 2, 0, Width - 3, 0);
        e.Graphics.DrawLine(border1, 0, 2, 0, Height - 3);
      }

      using (Pen border2 = new Pen(c2))
      {
        e.Graphics.DrawLine(border2, 1, 1, Width - 2, 1);
        e.Graphics.DrawLine(border2, 1, 1, 1, Height - 2);
      }

      using (Pen border3 = new Pen(c3))
      {
        e.Graphics.DrawLine(border3, 2, 2, Width - 3, 2);
        e.Graphics.DrawLine(border3, 2, 2, 2, Height - 3);
      }

      using (Pen border4 = new Pen(c4))
      {
        e.Graphics.DrawLine(border4, 2, Height - 1, Width - 3, Height - 1);
        e.Graphics.DrawLine(border4, Width - 1, 2, Width - 1, Height - 3);
      }

      using (Pen border5 = new Pen(c5))
      {
        e.Graphics.DrawLine(border5, 1, Height - 2, Width - 2, Height - 2);
        e.Graphics.DrawLine(border5, Width - 2, 1, Width - 2, Height - 2);
      }

      using (Pen border6 = new Pen(c6))
      {
        e.Graphics.DrawLine(border6, 3, Height - 3, Width - 3, Height - 3);
        e.Graphics.DrawLine(border6, Width - 3, 3, Width - 3, Height - 3);
      }

      {
        Rectangle rectangle = ClientRectangle;
        rectangle.Inflate(-4, -4);
        if (MouseIsDown)
        {
          // shift text down and to the right a pixel
          rectangle.X += 1;
          rectangle.Y += 1;
        }

        TextFormatFlags flags = TextFormatFlags.WordBreak | TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;

        TextRenderer.DrawText(e.Graphics, Text, Font, rectangle, ForeColor, flags);  
      }
    }

    protected override void OnResizeButton(EventArgs e)
    {
      base.OnResize(e);
      // The region depends on Width and Height, so it is rebuilt after every size change.
      UpdateRegion();
    }

    private void UpdateRegion()
    {
      IntPtr rgn;
      // A zero-height rectangle yields an empty region, and each strip below is ORed into it.
      IntPtr rgntemp = NativeMethods.CreateRectRgn(0, 0, Width, 0);

      // The top row spans x 2 to Width-2 with the right edge exclusive, so a 10-wide button keeps
      // x 2..7; the next row starts one pixel further out, giving a two-step corner.
      rgn = NativeMethods.CreateRectRgn(2, 0, (Width - 2), 1);
      NativeMethods.CombineRgn(rgntemp, rgntemp, rgn, NativeMethods.RGN.OR);
      // CombineRgn copies the strip into rgntemp, so the strip handle can be deleted right away.
      NativeMethods.DeleteObject(rgn);

      rgn = NativeMethods.CreateRectRgn(1, 1, (Width - 1), 2);
      NativeMethods.CombineRgn(rgntemp, rgntemp, rgn, NativeMethods.RGN.OR);
      NativeMethods.DeleteObject(rgn);

      rgn = NativeMethods.CreateRectRgn(0, 2, Width, (Height - 2));
      NativeMethods.CombineRgn(rgntemp, rgntemp, rgn, NativeMethods.RGN.OR);
      NativeMethods.DeleteObject(rgn);

      rgn = NativeMethods.CreateRectRgn(1, (Height - 2), (Width - 1), (Height - 1));
      NativeMethods.CombineRgn(rgntemp, rgntemp, rgn, NativeMethods.RGN.OR);
      NativeMethods.DeleteObject(rgn);

      rgn = NativeMethods.CreateRectRgn(2, (Height - 1), (Width - 2), Height);
      NativeMethods.CombineRgn(rgntemp, rgntemp, rgn, NativeMethods.RGN.OR);
      NativeMethods.DeleteObject(rgn);

      // rgntemp is not deleted here because the system owns the region once SetWindowRgn succeeds.
      NativeMethods.SetWindowRgn(Handle, rgntemp, true);
    }

    #endregion
  
    #region Components
    System.ComponentModel.IContainer components;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
    }

    #endregion
  }
}
