/*
 * Provides a base view for test screens: a white panel filling most of the area, a gray bar image
 * stretched across the bottom 84 px, and quit and start buttons placed on that bar. OnPaint draws
 * the bar behind the children, and OnResize keeps every child placed relative to the current size.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Dorvodor.Prolink.Controls
{
    public class GuiExtensionView : ProlinkView
    {
        private IContainer components;
        protected ProlinkButton buttonStartTest;
        protected ProlinkButton buttonQuitTest;
        protected SpecialTestPanel specialTestPanel1;

        public GuiExtensionView()
        {
            InitializeComponent();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            using (Bitmap surface = new Bitmap(Width, Height))
            using (Graphics g = Graphics.FromImage(surface))
            {
                g.Clear(BackColor);

                // The bar image is loaded from the embedded resource on every paint and disposed
                // right after drawing.
                Bitmap grayBar = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("Dorvodor.Prolink.Controls.Resources.GrayBar.png"));
                // Stretched across the width less one pixel, over the bottom 84 px.
                Rectangle destRect = new Rectangle(0, Height - 84, Width - 1, 84);
                Rectangle srcRect = new Rectangle(0, 0, grayBar.Width, grayBar.Height);

                g.DrawImage(grayBar, destRect, srcRect, GraphicsUnit.Pixel);
                grayBar.Dispose();

                // Only the clip region of the offscreen bitmap reaches the screen, and base
                // painting runs afterwards.
                e.Graphics.DrawImage(surface, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);
            }

            base.OnPaint(e);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        /// <summary>
        /// These bounds are computed from Width and Height, so they stay within the view wherever
        /// it sits in its parent. The panel stops 86 px from the bottom, 2 px
        /// above the bar. Each 140 x 48 button is 10 px from its side edge and 64 px up from the
        /// bottom.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            // Each child is null-checked so its layout is skipped if it has not been created.
            if (specialTestPanel1 != null)
            {
                specialTestPanel1.Bounds = new Rectangle(0, 0, Width, Height - 86);
            }
            if (buttonQuitTest != null)
            {
                buttonQuitTest.Bounds = new Rectangle(10, (Height - 64), 140, 48);
            }
            if (buttonStartTest != null)
            {
                buttonStartTest.Bounds = new Rectangle((Width - 150), (Height - 64), 140, 48);
            }

            base.OnResize(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the panel and two buttons, applies their resource values, makes the start button
        /// the AcceptButton and scales by DPI from a 96 dpi baseline.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(GuiExtensionView));
            this.buttonStartTest = new ProlinkButton();
            this.buttonQuitTest = new ProlinkButton();
            this.specialTestPanel1 = new SpecialTestPanel();
            this.SuspendLayout();
            // 
            // buttonStartTest
            // 
            resources.ApplyResources(this.buttonStartTest, "buttonStartTest");
            this.buttonStartTest.Name = "buttonStartTest";
            // 
            // buttonQuitTest
            // 
            resources.ApplyResources(this.buttonQuitTest, "buttonQuitTest");
            this.buttonQuitTest.Name = "buttonQuitTest";
            // 
            // specialTestPanel1
            // 
            resources.ApplyResources(this.specialTestPanel1, "specialTestPanel1");
            this.specialTestPanel1.BackColor = Color.White;
            this.specialTestPanel1.Name = "specialTestPanel1";
            // 
            // GuiExtensionView
            // 
            this.AcceptButton = this.buttonStartTest;
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.White;
            this.Controls.Add(this.specialTestPanel1);
            this.Controls.Add(this.buttonQuitTest);
            this.Controls.Add(this.buttonStartTest);
            this.Name = "GuiExtensionView";
            this.ResumeLayout(false);
        }
    }
}
