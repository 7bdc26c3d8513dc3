/*
 * Panel that draws a side tab page over its normal drawing, with the tab placement taken from
 * TabType, which defaults to LeftBottom.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Dorvodor.Prolink.Controls;

namespace Dorvodor.Prolink.Shell.Views
{
    public class SideTabPagePanel : ProlinkPanel
    {
        private System.ComponentModel.IContainer components;

        public SideTabPagePanel()
        {
            InitializeComponent();
            TabType = TabType.LeftBottom;
        }

        #region Public Properties

        public TabType TabType { get; set; }

        #endregion

        #region Conditional Control Rendering

        protected override void OnDraw(PaintEventArgs e)
        {
            base.OnDraw(e);
            // The tab shape is drawn after the base drawing so it lies on top, across the whole
            // client rectangle.
            SideTabPageRenderer.DrawSideTabPage(e.Graphics, ClientRectangle, TabType);
        }

        #endregion

        #region Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This only creates the component container that Dispose later releases.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
