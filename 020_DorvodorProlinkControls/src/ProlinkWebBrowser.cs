/*
 * A WebBrowser that, once its window exists on a platform other than Win32NT, changes the
 * WINDOWEDGE extended style of its first child window.
 */
using System;
using System.Resources;
using System.Windows.Forms;

using Dorvodor.CE.Windows.Forms;
using Dorvodor.CE.Windows.Win32;
using Dorvodor.IQ.Common;

namespace Dorvodor.Prolink.Controls
{
  public class ProlinkWebBrowser : WebBrowser
  {
    #region ctor

    public ProlinkWebBrowser()
    {

      InitializeComponent();
    }

    protected override void OnHandleCreated(EventArgs e)
    {
      base.OnHandleCreated(e);

      if (Environment.OSVersion.Platform != PlatformID.Win32NT)
      {
        // GW.CHILD returns the first child of this control's window; IntPtr.Zero means there is
        // none, and the style update is skipped.
        IntPtr hWndIE = Win32Window.GetWindow(Handle, GW.CHILD);
        if (hWndIE != IntPtr.Zero)
        {
          Win32Window.UpdateWindowStyleExtended(hWndIE, (int)WS_EX.WINDOWEDGE, 0);
        }
      }
    }

    #endregion ctor

    #region components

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
