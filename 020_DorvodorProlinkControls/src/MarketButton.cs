/*
 * Paints a button through MarketButtonRenderer, taking the fill from BackColor or, while pressed,
 * from PushedColor. BorderColor and PushedColor redraw only when their value actually changes. The
 * designer persists BorderColor only when it differs from MarketColors.Border.
 */
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Dorvodor.CE.Drawing;
using Dorvodor.CE.Windows.Forms;
using Dorvodor.Prolink.Infrastructure;
using ButtonState = Dorvodor.CE.Windows.Forms.ButtonState;
using TextFormatFlags = Dorvodor.CE.Windows.Forms.TextFormatFlags;

namespace Dorvodor.Prolink.Controls
{
  public class MarketButton : ProlinkButtonBase
  {
    #region fields

    private Color borderColor = MarketColors.Border;

    private Color pushedColor = Color.Transparent;

    #endregion fields

    #region ctor

    public MarketButton()
    {
      // Font is assigned before InitializeComponent, so every instance starts with 12-point bold
      // Arial.
      Font = new Font("Arial", 12F, FontStyle.Bold);
      InitializeComponent();
    }

    #endregion ctor

    #region events

    #endregion events

    #region properties

    public Color BorderColor
    {
      get { return borderColor; }
      set
      {
        if (borderColor != value)
        {
          borderColor = value;
          Invalidate();
        }
      }
    }

    private ButtonState ButtonState
    {
      get
      {
        // The flags combine, so a disabled button held down reports Inactive | Pushed, and an idle
        // enabled button reports zero.
        ButtonState flags = (ButtonState)0;
        if (!Enabled) flags |= ButtonState.Inactive;
        if (MouseIsDown) flags |= ButtonState.Pushed;
        return flags;
      }
    }

    public Color PushedColor
    {
      get { return pushedColor; }
      set
      {
        if (pushedColor != value)
        {
          pushedColor = value;
          Invalidate();
        }
      }
    }

    #endregion properties

    #region methods

    protected override void OnPaintButton(PaintEventArgs e)
    {
      base.OnPaintButton(e);

      TextFormatFlags textFormat = TextFormatFlags.WordBreak | TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;

      Color buttonColor = BackColor;

      // Because of the equality test, PushedColor applies only to an enabled, pressed button;
      // Transparent acts as the "not set" value that keeps BackColor.
      if ((ButtonState == ButtonState.Pushed) && (PushedColor != Color.Transparent))
        buttonColor = PushedColor;
      MarketButtonRenderer.DrawButton(e.Graphics, ClientRectangle, Text, Font, textFormat, Focused, ButtonState, buttonColor, ForeColor, BorderColor);
    }
    private void ResetBorderColor()
    {
      BorderColor = MarketColors.Border;
    }

    /// <summary>
    /// By designer convention, returning false keeps BorderColor out of generated code. Comparing
    /// ToArgb treats a named color and an ARGB color with the same components as equal.
    /// </summary>
    private bool ShouldSerializeBorderColor()
    {
      Color bc = BorderColor;
      return bc.ToArgb() != MarketColors.Border.ToArgb();
    }

    #endregion methods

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

    #endregion Components
  }
}
