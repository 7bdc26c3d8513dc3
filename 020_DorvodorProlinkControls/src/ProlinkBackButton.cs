/*
 * Configures an image button as a left-pointing back arrow. On any platform other than Win32NT, it
 * loads embedded PNG resources: green for the normal image and gray for the active and disabled
 * images. On Win32NT this constructor sets no images, so the base class defaults apply.
 */
using System;
using System.ComponentModel;
using Dorvodor.IQ.AlphaControls;

namespace Dorvodor.Prolink.Controls
{
    public class ProlinkBackButton : AlphaImageButton
    {
        #region Ctor and Dtor (1)

        public ProlinkBackButton()
        {
            InitializeComponent();

            PlatformID platformID = Environment.OSVersion.Platform;

            // Images are set only when the platform is not Win32NT.
            if (platformID != PlatformID.Win32NT)
            {
                this.ActiveBackgroundImage = Dorvodor.IQ.AlphaControls.AlphaImage.CreateFromResource("Dorvodor.Prolink.Controls.Resources.ArrowLeftGray.png");
                this.BackgroundImage = Dorvodor.IQ.AlphaControls.AlphaImage.CreateFromResource("Dorvodor.Prolink.Controls.Resources.ArrowLeftGreen.png");
                this.DisabledBackgroundImage = Dorvodor.IQ.AlphaControls.AlphaImage.CreateFromResource("Dorvodor.Prolink.Controls.Resources.ArrowLeftGray.png");
            }
        }

        #endregion Ctor and Dtor

        #region Component Designer generated code (2)
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer container, created in InitializeComponent, before the base button.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion Component Designer generated code (2)
    }
}
