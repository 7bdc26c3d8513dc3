/*
 * A borderless, topmost dialog that shows either plain text painted onto the form or HTML in an
 * embedded SimpleBrowser, with up to three buttons at the bottom right. Message and Html exclude
 * each other: setting either one to a non-null value clears the other and switches the browser's
 * visibility. The Buttons setter gives each button its caption and DialogResult and lays the
 * buttons out. A click copies the clicked button's DialogResult into Result and raises
 * ResultReady, so callers get the answer through that event.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using Dorvodor.CE.Windows;
using Dorvodor.CE.Windows.Forms;
using Dorvodor.CE.Windows.Win32;
using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.IQ.SimpleHtml;

#endregion Using Directives

namespace Dorvodor.Prolink.Shell.Dialogs
{
   public class MessageForm : Form
   {
      #region Constants

      /// <summary>
      /// Gap in pixels between the outermost button and the form's right and bottom edges; Spacing
      /// is the horizontal gap between neighbouring buttons.
      /// </summary>
      private const Int32 Padding = 20;
      private const Int32 Spacing = 13;

      #endregion Constants

      #region Fields

      private MessageDialogButtons _buttons;
      private String _message;
      private SimpleBrowser _simpleBrowser;
      private EventHandler _resultReady;
      private System.ComponentModel.IContainer components;
      private ProlinkButton button1;
      private ProlinkButton button2;
      private ProlinkButton button3;

      #endregion Fields

      #region Constructors

      public MessageForm()
      {
         InitializeComponent();
         // Must come after InitializeComponent, because the setter calls SetButtons, which
         // positions button1 to button3. The default layout is a single OK button.
         this.Buttons = MessageDialogButtons.Ok;
         _simpleBrowser = new SimpleBrowser();
         _simpleBrowser.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom;
         // The browser starts out covering the whole client area, and its four-way anchor keeps it
         // filling the form when the form is resized.
         _simpleBrowser.Bounds = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width, this.ClientRectangle.Height);
         _simpleBrowser.Visible = true;
         this.Controls.Add(_simpleBrowser);

         // Reading Handle creates the native window if it does not exist yet, so the
         // extended-style change is applied to a real window.
         Win32Window.UpdateWindowStyleExtended(this.Handle, 0, 0x04000000);
      }

      #endregion Constructors

      #region Properties

      public MessageDialogButtons Buttons
      {
         get
         {
            return _buttons;
         }
         set
         {
            _buttons = value;
            this.SetButtons();
         }
      }

      public MessageDialogResult Result { get; set; }

      /// <summary>
      /// A non-null value hides the browser and sets Html to null. Html's setter does nothing more
      /// for null, so the two setters do not call each other in a loop. Setting null only repaints
      /// and leaves the browser as it is.
      /// </summary>
      public String Message
      {
         get
         {
            return _message;
         }
         set
         {
            _message = value;
            if (value != null)
            {
               _simpleBrowser.Visible = false;
               this.Html = null;
            }

            this.Invalidate();
         }
      }

      /// <summary>
      /// Html is stored in the browser itself. A non-null value shows the browser and clears
      /// Message, whose null branch only invalidates the form.
      /// </summary>
      public String Html
      {
         get
         {
            return _simpleBrowser.Html;
         }
         set
         {
            _simpleBrowser.Html = value;
            if (value != null)
            {
               _simpleBrowser.Visible = true;
               this.Message = null;
            }
         }
      }

      #endregion Properties

      #region Overrides

      protected override void OnPaint(PaintEventArgs e)
      {
         // Painting goes into an off-screen bitmap first, and only the clip rectangle is copied to
         // the screen. Together with the empty OnPaintBackground, this avoids drawing the
         // background and the text in two visible steps.
         using (Bitmap bitmap = new Bitmap(this.Width, this.Height))
         {
            using (Graphics offScreen = Graphics.FromImage(bitmap))
            {
               offScreen.Clear(this.BackColor);
               // Draw text
               var flags = Dorvodor.CE.Windows.Forms.TextFormatFlags.HorizontalCenter | Dorvodor.CE.Windows.Forms.TextFormatFlags.VerticalCenter | Dorvodor.CE.Windows.Forms.TextFormatFlags.ExpandTabs | Dorvodor.CE.Windows.Forms.TextFormatFlags.NoPrefix | Dorvodor.CE.Windows.Forms.TextFormatFlags.WordBreak;
               var clientBounds = ClientRectangle;
               // Shrinks the text area by 15 pixels on each side. For an 800-wide client area the
               // text is laid out from x=15 with a width of 770, centred vertically over the full
               // height.
               clientBounds.Inflate(-15, 0);
               Dorvodor.CE.Windows.Forms.TextRenderer.DrawText(offScreen, this.Message, Font, clientBounds, ForeColor, flags);
               // The bitmap uses form coordinates, so the same rectangle serves as both source and
               // destination.
               e.Graphics.DrawImage(bitmap, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);
            }
         }

         base.OnPaint(e);
      }

      /// <summary>
      /// Deliberately empty: OnPaint clears its bitmap to BackColor itself, so erasing the
      /// background here would only cause flicker.
      /// </summary>
      protected override void OnPaintBackground(PaintEventArgs e)
      {
      }

      #endregion Overrides

      #region Private Methods
      /// <summary>
      /// The first switch sets captions and results. An unrecognised value leaves buttonCount at 0,
      /// and all three buttons are hidden. The second switch right-aligns the visible buttons.
      /// Example with the 800x570 form and 140x48 buttons, two buttons: button1.X =
      /// 800-20-140-13-140 = 487, button2.X = 487+140+13 = 640, so the right edge lands at 780 and
      /// y = 570-20-48 = 502.
      /// </summary>
      private void SetButtons()
      {
         Int32 buttonCount = 0;
         switch (_buttons)
         {
            case MessageDialogButtons.Ok:
               button1.DialogResult = DialogResult.OK;
               button1.Text = "OK";
               buttonCount = 1;
               break;

            case MessageDialogButtons.OkCancel:
               button1.DialogResult = DialogResult.OK;
               button1.Text = "OK";
               button2.DialogResult = DialogResult.Cancel;
               button2.Text = "Cancel";
               buttonCount = 2;
               break;

            case MessageDialogButtons.AbortRetryIgnore:
               button1.DialogResult = DialogResult.Abort;
               button1.Text = "Abort";
               button2.DialogResult = DialogResult.Retry;
               button2.Text = "Retry";
               button3.DialogResult = DialogResult.Ignore;
               button3.Text = "Ignore";
               buttonCount = 3;
               break;

            case MessageDialogButtons.YesNoCancel:
               button1.DialogResult = DialogResult.Yes;
               button1.Text = "Yes";
               button2.DialogResult = DialogResult.No;
               button2.Text = "No";
               button3.DialogResult = DialogResult.Cancel;
               button3.Text = "Cancel";
               buttonCount = 3;
               break;

            case MessageDialogButtons.YesNo:
               button1.DialogResult = DialogResult.Yes;
               button1.Text = "Yes";
               button2.DialogResult = DialogResult.No;
               button2.Text = "No";
               buttonCount = 2;
               break;

            case MessageDialogButtons.RetryCancel:
               button1.DialogResult = DialogResult.Retry;
               button1.Text = "Retry";
               button2.DialogResult = DialogResult.Cancel;
               button2.Text = "Cancel";
               buttonCount = 2;
               break;
         }

         switch (buttonCount)
         {
            case 1:
               button1.Location = new Point(this.Width - MessageForm.Padding - button1.Width, this.Height - MessageForm.Padding - button1.Height);
               button1.Show();
               button2.Hide();
               button3.Hide();
               break;

            case 2:
               button1.Location = new Point(this.Width - MessageForm.Padding - button1.Width - MessageForm.Spacing - button2.Width, this.Height - MessageForm.Padding - button1.Height);
               button1.Show();
               button2.Location = new Point(button1.Right + MessageForm.Spacing, this.Height - MessageForm.Padding - button1.Height);
               button2.Show();
               button3.Hide();
               break;

            case 3:
               button1.Location = new Point(this.Width - MessageForm.Padding - button1.Width - MessageForm.Spacing - button2.Width - MessageForm.Spacing - button3.Width, this.Height - MessageForm.Padding - button1.Height);
               button1.Show();
               button2.Location = new Point(button1.Right + MessageForm.Spacing, this.Height - MessageForm.Padding - button1.Height);
               button2.Show();
               button3.Location = new Point(button2.Right + MessageForm.Spacing, this.Height - MessageForm.Padding - button1.Height);
               button3.Show();
               break;

            default:
               button1.Hide();
               button2.Hide();
               button3.Hide();
               break;
         }

         button1.Focus();
      }
      #endregion Private Methods

      #region Event Handlers

      private void button_Click(Object sender, EventArgs e)
      {
         // The cast is by numeric value, so each MessageDialogResult member must share its
         // underlying value with the matching DialogResult.
         this.Result = (MessageDialogResult)((ProlinkButton)sender).DialogResult;
         // Result is set before the event is raised, so handlers can read it. With no subscribers,
         // Result is still updated.
         if (_resultReady != null)
         {
            _resultReady(this, EventArgs.Empty);
         }
      }

      #endregion Event Handlers

      public event EventHandler ResultReady
      {
         // Synchronized locks the form instance while a handler is combined into or removed from
         // the delegate.
         [MethodImpl(MethodImplOptions.Synchronized)]
         add { _resultReady += value; }

         [MethodImpl(MethodImplOptions.Synchronized)]
         remove { _resultReady -= value; }
      }

      protected override void Dispose(Boolean disposing)
      {
         if (disposing)
         {
            // The browser is created in the constructor and never added to components, so it is
            // disposed here explicitly.
            _simpleBrowser.Dispose();
         }
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// The designer positions for the 800x570 client area (334, 487, 640 at y 502) match the
      /// three-button layout that SetButtons computes. The bottom-right anchors keep the buttons at
      /// that corner when the form is resized.
      /// </summary>
      private void InitializeComponent()
      {
         this.button1 = new global::Dorvodor.Prolink.Controls.ProlinkButton();
         this.button2 = new global::Dorvodor.Prolink.Controls.ProlinkButton();
         this.button3 = new global::Dorvodor.Prolink.Controls.ProlinkButton();
         this.SuspendLayout();
         this.button1.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right;
         this.button1.Location = new global::System.Drawing.Point(334, 502);
         this.button1.Name = "button1";
         this.button1.Size = new global::System.Drawing.Size(140, 48);
         this.button1.TabIndex = 0;
         this.button1.Click += new global::System.EventHandler(this.button_Click);
         this.button2.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right;
         this.button2.Location = new global::System.Drawing.Point(487, 502);
         this.button2.Name = "button2";
         this.button2.Size = new global::System.Drawing.Size(140, 48);
         this.button2.TabIndex = 1;
         this.button2.Click += new global::System.EventHandler(this.button_Click);
         this.button3.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right;
         this.button3.Location = new global::System.Drawing.Point(640, 502);
         this.button3.Name = "button3";
         this.button3.Size = new global::System.Drawing.Size(140, 48);
         this.button3.TabIndex = 2;
         this.button3.Click += new global::System.EventHandler(this.button_Click);
         this.AutoScaleDimensions = new global::System.Drawing.SizeF(96F, 96F);
         this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Dpi;
         this.ClientSize = new global::System.Drawing.Size(800, 570);
         this.ControlBox = false;
         this.Controls.Add(this.button3);
         this.Controls.Add(this.button2);
         this.Controls.Add(this.button1);
         this.Font = new global::System.Drawing.Font("Tahoma", 14F, global::System.Drawing.FontStyle.Regular);
         this.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.None;
         this.StartPosition = global::System.Windows.Forms.FormStartPosition.Manual;
         this.Name = "MessageForm";
         this.Text = "MessageForm";
         this.TopMost = true;
         this.ResumeLayout(false);
      }
   }
}
