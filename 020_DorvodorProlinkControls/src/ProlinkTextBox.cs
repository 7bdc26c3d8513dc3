/*
 * Text box that, when clicked, points the shared on-screen keyboard form at itself, passes its
 * input type and shows it, unless the input type is None. The input type starts as Alpha.
 */
using System;
using Dorvodor.CE.Windows.Forms;

namespace Dorvodor.Prolink.Controls
    {
    public class ProlinkTextBox : TextBoxEx
        {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            }

        #endregion
        public ProlinkTextBox()
            {
            InitializeComponent();
            ResetInputType();
            }
        public InputType InputType { get; set; }

        protected override void OnClick(EventArgs e)
            {
            // None turns off the keyboard pop-up; the click still reaches the base handler below.
            if (InputType != InputType.None)
                {
                // The keyboard form is one shared instance, so each click retargets it to this
                // box, replacing whichever control it served before.
                KeyboardForm.Instance.Control = this;
                KeyboardForm.Instance.InputType = InputType;
                KeyboardForm.Instance.Show();
                }
            base.OnClick(e);
            }
        private void ResetInputType()
            {
            this.InputType = InputType.Alpha;
            }

        /// <summary>
        /// Designer convention: InputType is written to designer code only when it differs from
        /// Alpha, the value ResetInputType restores.
        /// </summary>
        private bool ShouldSerializeInputType()
            {
            return this.InputType != InputType.Alpha;
            }
        }
    }
