using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dorvodor.Prolink.Controls
{
  /// <summary>
  /// A Windows Phone 7 style message box.
  /// </summary>
  public class HtmlMessageBox : IDisposable
  {
    #region Fields (1) 

    /// <summary>
    /// Created in the constructor and released only by Dispose. After Dispose the field is null, so
    /// no member may be used again.
    /// </summary>
    private HtmlMessageBoxForm htmlMessageBoxForm;

    #endregion Fields 

    #region Constructors (1) 

    /// <summary>
    /// Ctor.
    /// </summary>
    public HtmlMessageBox()
    {
      // The form is built eagerly so every property can be set before ShowDialog is called.
      this.htmlMessageBoxForm = new HtmlMessageBoxForm();
    }

    #endregion Constructors 

    #region Properties (12) 

    /// <summary>
    /// The available buttons for this form.
    /// </summary>
    public MessageBoxButtons Buttons
    {
      get { return this.htmlMessageBoxForm.Buttons; }
      set { this.htmlMessageBoxForm.Buttons = value; }
    }

    /// <summary>
    /// Closing the dialog does not dispose the form, so this can be read after ShowDialog returns
    /// to learn the user's choice.
    /// </summary>
    public bool DoNotShowAgainChecked
    {
      get { return this.htmlMessageBoxForm.DoNotShowAgainChecked; }
      set { this.htmlMessageBoxForm.DoNotShowAgainChecked = value; }
    }

    public bool DoNotShowAgainVisible
    {
      get { return this.htmlMessageBoxForm.DoNotShowAgainVisible; }
      set { this.htmlMessageBoxForm.DoNotShowAgainVisible = value; }
    }

    /// <summary>
    /// Backgroud color for the page footer.
    /// </summary>
    public Color FooterBackColor
    {
      get { return this.htmlMessageBoxForm.FooterBackColor; }
      set { this.htmlMessageBoxForm.FooterBackColor = value; }
    }

    /// <summary>
    /// Backgroud color for the page header.
    /// </summary>
    public Color HeaderBackColor
    {
      get { return this.htmlMessageBoxForm.HeaderBackColor; }
      set { this.htmlMessageBoxForm.HeaderBackColor = value; }
    }

    /// <summary>
    /// Font for the page header.
    /// </summary>
    public Font HeaderFont
    {
      get { return this.htmlMessageBoxForm.HeaderFont; }
      set { this.htmlMessageBoxForm.HeaderFont = value; }
    }

    /// <summary>
    /// Foreground color for the page header.
    /// </summary>
    public Color HeaderForeColor
    {
      get { return this.htmlMessageBoxForm.HeaderForeColor; }
      set { this.htmlMessageBoxForm.HeaderForeColor = value; }
    }

    /// <summary>
    /// Text for the page header.
    /// </summary>
    public string HeaderText
    {
      get { return this.htmlMessageBoxForm.HeaderText; }
      set { this.htmlMessageBoxForm.HeaderText = value; }
    }

    /// <summary>
    /// The HTML to be displayed in the control.
    /// </summary>
    public string Html
    {
      set { this.htmlMessageBoxForm.Html = value; }
    }

    public MessageBoxIcon Icon
    {
      get { return this.htmlMessageBoxForm.Icon; }
      set { this.htmlMessageBoxForm.Icon = value; }
    }

    /// <summary>
    /// The size of the dialog.
    /// </summary>
    public Size Size
    {
      get { return this.htmlMessageBoxForm.Size; }
      set { this.htmlMessageBoxForm.Size = value; }
    }

    /// <summary>
    /// Gets or sets the URL of the current HTML document.
    /// </summary>
    public Uri Url
    {
      get { return this.htmlMessageBoxForm.Url; }
      set { this.htmlMessageBoxForm.Url = value; }
    }

    #endregion Properties 

    #region Methods (2) 

    /// <summary>
    /// Shows the modal dialog.
    /// </summary>
    public DialogResult ShowDialog()
    {
      // Blocks until a button sets DialogResult. The form survives closing, so the same instance
      // can be shown again.
      return this.htmlMessageBoxForm.ShowDialog();
    }

    #endregion Methods 

    #region IDisposable Members

    /// <summary>
    /// Disposes the object and releases the resources it was using.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      // Keeps the standard pattern intact for a subclass that adds a finalizer.
      GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
      // The null check and reset make a second Dispose call do nothing.
      if (disposing && this.htmlMessageBoxForm != null)
      {
        this.htmlMessageBoxForm.Dispose();
        this.htmlMessageBoxForm = null;
      }
    }

    #endregion
  }
}
