/*
 * Base view for SmartPart screens that adds Enter-to-accept handling, optional alpha-transparent
 * painting and relabelling when the culture changes. On activation it relabels its controls if the
 * shared resource manager's culture differs from the one last seen, and subscribes to culture
 * changes. Deactivation hides the shared keyboard and unsubscribes. An Enter key press clicks the
 * nearest AcceptButton found up the parent chain, unless a multiline ProlinkTextBox has focus.
 * Subclasses hook in through OnDraw, OnCultureChanged and OnNavigateBack.
 */
namespace Dorvodor.Prolink.Controls
    {
    using System;

    using System.Globalization;
    using System.Windows.Forms;
    using OpenNETCF.IoC;
    using OpenNETCF.IoC.UI;

    using Dorvodor.IQ.AlphaControls;
    using Dorvodor.IQ.Common;
    using Dorvodor.Prolink.Infrastructure.Interfaces;
    using System.ComponentModel;

    public class ProlinkView : SmartPart, IProlinkView, IAlphaContainer
        {
        #region IAlphaContainer Members

            public event EventHandler NavigateBack;
            /// <summary>
            /// Defaults to false; when true, painting and resizing go through alphaContainer
            /// instead of the base control.
            /// </summary>
            public virtual bool SupportTransparency { get; set; }
            #endregion
        private AlphaContainer alphaContainer;
        private System.ComponentModel.IContainer components = null;
        public ProlinkView()
            {
            alphaContainer = new AlphaContainer(this);
            alphaContainer.Draw += new PaintEventHandler(alphaContainer_Draw);
            InitializeComponent();
            // Records the culture the controls were built under, so OnActivated can tell whether a
            // relabel is due.
            Culture = CultureInfo.CurrentUICulture;
            }
        public ProlinkButton AcceptButton { get; set; }
        private CultureInfo Culture { get; set; }

        public override void OnActivated()
            {
            // A view built under one culture and activated after the resource manager switched to
            // another is relabelled here once; Culture is then updated, so later activations skip
            // the update.
            if (Culture.LCID != CustomResourceManager.Instance.Culture.LCID)
                {
                CustomResourceManager.Instance.UpdateControls(this);
                Culture = CustomResourceManager.Instance.Culture;
                }

            // The subscription lasts only while the view is active; OnDeactivated removes it, so
            // inactive views get no OnCultureChanged calls.
            CustomResourceManager.Instance.CultureChanged += new EventHandler(CustomResourceManager_CultureChanged);
            base.OnActivated();
            }
        public override void OnDeactivated()
            {
            KeyboardForm.Instance.Hide();
            // A fresh delegate removes the earlier subscription, because delegates with the same
            // target and method compare equal.
            CustomResourceManager.Instance.CultureChanged -= new EventHandler(CustomResourceManager_CultureChanged);
            base.OnDeactivated();
            }
        protected virtual void OnCultureChanged(GenericEventArgs<CultureInfo> e)
            {
            }
        protected virtual void OnDraw(PaintEventArgs e)
            {
            }
        /// <summary>
        /// Lets code outside the view feed a key press through the same Enter handling as real key
        /// input.
        /// </summary>
        public void HandleKeyPress(KeyPressEventArgs e)
            {
            OnKeyPress(e);
            }
        protected override void OnKeyPress(KeyPressEventArgs e)
            {
            if (!e.Handled)
                {
                var keyChar = e.KeyChar;
                // Character 13 is carriage return, the Enter key.
                if (keyChar == (char)13)
                    {
                    var focusedControl = FindFocusedControl(this) as ProlinkTextBox;
                    // The cast yields null when the focused control is not a ProlinkTextBox, so
                    // Enter still accepts. A multiline ProlinkTextBox keeps Enter for a new line.
                    if (focusedControl == null || !focusedControl.Multiline)
                        {
                        // Starts at this view. A nested view without its own AcceptButton defers
                        // to an enclosing view's button.
                        var acceptButton = FindAcceptButton(this);
                        if (acceptButton != null)
                            {
                            acceptButton.PerformClick();
                            // Handled is set only when a button was clicked; with no button found,
                            // the key press passes on unhandled.
                            e.Handled = true;
                            KeyboardForm.Instance.Hide();
                            }
                        }
                    }
                }
            base.OnKeyPress(e);
            }
        protected void RaiseNavigateBack()
            {
            // Cancel starts false, so the event fires unless an override sets Cancel before
            // calling the base method.
            var e = new CancelEventArgs();
            OnNavigateBack(e);
            }
        protected virtual void OnNavigateBack(CancelEventArgs e)
            {
            if (e.Cancel)
                {
                return;
                }
            if (NavigateBack != null)
                {
                NavigateBack(this, EventArgs.Empty);
                }
            }
        protected override void OnPaint(PaintEventArgs e)
            {
            if (SupportTransparency)
                {
                // The base paint path is skipped; content drawn through the container's Draw event
                // comes from alphaContainer_Draw and OnDraw.
                alphaContainer.OnPaint(e);
                return;
                }
            base.OnPaint(e);
            }
        protected override void OnPaintBackground(PaintEventArgs e)
            {
            // With transparency on, the background is not erased here.
            if (!SupportTransparency)
                {
                base.OnPaintBackground(e);
                }
            }
        protected override void OnResize(EventArgs e)
            {
            if (SupportTransparency)
                {
                alphaContainer.OnResize(e);
                }
            base.OnResize(e);
            }
        private void alphaContainer_Draw(object sender, PaintEventArgs e)
            {
            // The surface is cleared to BackColor before each OnDraw call.
            e.Graphics.Clear(this.BackColor);
            OnDraw(e);
            }
        private void CustomResourceManager_CultureChanged(object sender, EventArgs e)
            {
            OnCultureChanged(new GenericEventArgs<CultureInfo>(CustomResourceManager.Instance.Culture));
            }
        /// <summary>
        /// Walks up the parent chain and returns the first ProlinkView AcceptButton that is set, or
        /// null after passing the top-level control.
        /// </summary>
        private static ProlinkButton FindAcceptButton(Control control)
            {
            if (control == null) return null;
            var prolinkView = control as ProlinkView;
            if (prolinkView != null)
                {
                if (prolinkView.AcceptButton != null)
                    {
                    return prolinkView.AcceptButton;
                    }
                return FindAcceptButton(prolinkView.Parent);
                }
            return FindAcceptButton(control.Parent);
            }
        /// <summary>
        /// Depth-first search in child order; returns the first focused control found, the given
        /// control itself included.
        /// </summary>
        private static Control FindFocusedControl(Control control)
            {
            if (control == null)
                {
                return null;
                }
            if (control.Focused)
                {
                return control;
                }
            foreach (Control child in control.Controls)
                {
                var focused = FindFocusedControl(child);
                if (focused != null)
                    {
                    return focused;
                    }
                }
            return null;
            }
        private void ResetAcceptButton()
            {
            AcceptButton = null;
            }
        /// <summary>
        /// Designer convention: AcceptButton is written to designer code only when one is assigned.
        /// </summary>
        private bool ShouldSerializeAcceptButton()
            {
            return (AcceptButton != null);
            }
        /// <summary>
        /// Explicit interface member that exposes Control.IsDisposed through IProlinkView.
        /// </summary>
        bool IProlinkView.IsDisposed
            {
            get {return IsDisposed; }
            }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
            {
            if (disposing && (components != null))
                {
                components.Dispose();
                }
            base.Dispose(disposing);
            }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
            {
			this.SuspendLayout();
			// 
			// ProlinkView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Name = "ProlinkView";
			this.Size = new System.Drawing.Size(800, 570);
			this.ResumeLayout(false);

            }

        #endregion
        }
    }
