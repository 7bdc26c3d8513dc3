/*
 * Hosts a single HtmlMessageControl in a borderless, maximized form and passes every display
 * property straight through to it. When any of the control's three buttons is clicked, the
 * control's DialogResult is copied onto the form, which ends a modal ShowDialog. Construction
 * localizes the controls when a non-default culture is active and then adjusts the window's
 * extended style.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dorvodor.CE.Windows.Forms;
using Dorvodor.CE.Windows.Win32;
using Dorvodor.IQ.Common;
using Dorvodor.Prolink.Infrastructure;
using Dorvodor.Prolink.Common;

namespace Dorvodor.Prolink.Controls
{
  internal class HtmlMessageBoxForm : Form
  {
    private IContainer components;
     private HtmlMessageControl htmlMessageControl;

    #region Constructors

    public HtmlMessageBoxForm()
    {
      InitializeComponent();

      // Only for a non-default culture are the controls relabeled and Strings switched, so lookups
      // through Strings use the same culture as the controls.
      if (!CustomResourceManager.Instance.IsDefaultCulture)
      {
        // We are not using Localizable for the form so the control must
        // be updated individually.  It cannot rely on the lang attribute
        // in the embedded Html.

        CustomResourceManager.Instance.UpdateControls(this);
        Strings.Culture = CustomResourceManager.Instance.Culture;
      }

      // Reading Handle forces the native window to be created inside the constructor, so its
      // extended style can be changed before the form is shown.
      Win32Window.UpdateWindowStyleExtended(Handle, 0, (int)WS_EX.NOANIMATION);
    }

    #endregion Constructors

    #region Dispose

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #endregion // Dispose

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HtmlMessageBoxForm));
      this.htmlMessageControl = new Dorvodor.Prolink.Controls.HtmlMessageControl();
      this.SuspendLayout();
      //
      // htmlMessageControl
      //
      resources.ApplyResources(this.htmlMessageControl, "htmlMessageControl");
      this.htmlMessageControl.Name = "htmlMessageControl";
      this.htmlMessageControl.Button3Clicked += new System.EventHandler(this.htmlMessageControl_ButtonClicked);
      this.htmlMessageControl.Button1Clicked += new System.EventHandler(this.htmlMessageControl_ButtonClicked);
      this.htmlMessageControl.Button2Clicked += new System.EventHandler(this.htmlMessageControl_ButtonClicked);
      //
      // HtmlMessageBoxForm
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      resources.ApplyResources(this, "$this");
      this.ControlBox = false;
      this.Controls.Add(this.htmlMessageControl);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.KeyPreview = true;
      this.Name = "HtmlMessageBoxForm";
      this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
      this.ResumeLayout(false);
    }
    #endregion

    /// <summary>
    /// These properties hold no state of their own; each one reads or writes the matching member of
    /// htmlMessageControl.
    /// </summary>
    public MessageBoxButtons Buttons
    {
      get { return htmlMessageControl.Buttons; }
      set { htmlMessageControl.Buttons = value; }
    }

    public bool DoNotShowAgainChecked
    {
      get { return htmlMessageControl.DoNotShowAgainChecked; }
      set { htmlMessageControl.DoNotShowAgainChecked = value; }
    }

    public bool DoNotShowAgainVisible
    {
      get { return htmlMessageControl.DoNotShowAgainVisible; }
      set { htmlMessageControl.DoNotShowAgainVisible = value; }
    }

    public Color FooterBackColor
    {
      get { return htmlMessageControl.FooterBackColor; }
      set { htmlMessageControl.FooterBackColor = value; }
    }

    public Color HeaderBackColor
    {
      get { return htmlMessageControl.HeaderBackColor; }
      set { htmlMessageControl.HeaderBackColor = value; }
    }

    public Font HeaderFont
    {
      get { return htmlMessageControl.HeaderFont; }
      set { htmlMessageControl.HeaderFont = value; }
    }

    public Color HeaderForeColor
    {
      get { return htmlMessageControl.HeaderForeColor; }
      set { htmlMessageControl.HeaderForeColor = value; }
    }

    public string HeaderText
    {
      get { return htmlMessageControl.HeaderText; }
      set { htmlMessageControl.HeaderText = value; }
    }

    public string Html
    {
      get { return htmlMessageControl.Html; }
      set { htmlMessageControl.Html = value; }
    }

    public MessageBoxIcon Icon
    {
      get { return htmlMessageControl.Icon; }
      set { htmlMessageControl.Icon = value; }
    }

    public Uri Url
    {
      get { return htmlMessageControl.Url; }
      set { htmlMessageControl.Url = value; }
    }

    private void htmlMessageControl_ButtonClicked(object sender, EventArgs e)
    {
      // All three button events share this handler, and the control decides which result it
      // reports; assigning a value other than None closes the modal dialog.
      DialogResult = htmlMessageControl.DialogResult;
    }
  }
}
