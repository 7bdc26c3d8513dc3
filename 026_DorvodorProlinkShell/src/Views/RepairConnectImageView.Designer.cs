using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dorvodor.Prolink.Shell.Views
{
	partial class RepairConnectImageView
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RepairConnectImageView));
			this.touchImageViewer1 = new Dorvodor.IQ.TouchControls.TouchImageViewer();
			this.labelDescription = new Dorvodor.Prolink.Controls.ProlinkLabel();
			this.buttonZoomIn = new System.Windows.Forms.Button();
			this.buttonZoomOut = new System.Windows.Forms.Button();
			this.esvgControl1 = new Jalvirix.eSVG.ESVGControl();
			this.buttonPrevious = new Dorvodor.CE.Windows.Forms.ButtonEx();
			this.buttonNext = new Dorvodor.CE.Windows.Forms.ButtonEx();
			this.SuspendLayout();
			// 
			// touchImageViewer1
			// 
			this.touchImageViewer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.touchImageViewer1.Location = new System.Drawing.Point(3, 29);
			this.touchImageViewer1.Name = "touchImageViewer1";
			this.touchImageViewer1.Size = new System.Drawing.Size(694, 367);
			// 
			// labelDescription
			// 
			this.labelDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.labelDescription.AutoEllipsis = true;
			this.labelDescription.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.labelDescription.Location = new System.Drawing.Point(3, 3);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(694, 22);
			this.labelDescription.TabIndex = 0;
			// 
			// buttonZoomIn
			// 
			this.buttonZoomIn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonZoomIn.BackColor = System.Drawing.Color.LightGray;
			this.buttonZoomIn.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Bold);
			this.buttonZoomIn.Location = new System.Drawing.Point(647, 357);
			this.buttonZoomIn.Name = "buttonZoomIn";
			this.buttonZoomIn.Size = new System.Drawing.Size(50, 40);
			this.buttonZoomIn.TabIndex = 4;
			this.buttonZoomIn.Text = "+";
			this.buttonZoomIn.Click += new System.EventHandler(this.buttonZoomIn_Click);
			// 
			// buttonZoomOut
			// 
			this.buttonZoomOut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonZoomOut.BackColor = System.Drawing.Color.LightGray;
			this.buttonZoomOut.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Bold);
			this.buttonZoomOut.Location = new System.Drawing.Point(591, 357);
			this.buttonZoomOut.Name = "buttonZoomOut";
			this.buttonZoomOut.Size = new System.Drawing.Size(50, 40);
			this.buttonZoomOut.TabIndex = 3;
			this.buttonZoomOut.Text = "-";
			this.buttonZoomOut.Click += new System.EventHandler(this.buttonZoomOut_Click);
			// 
			// esvgControl1
			// 
			this.esvgControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.esvgControl1.Location = new System.Drawing.Point(2, 28);
			this.esvgControl1.Name = "esvgControl1";
			this.esvgControl1.Size = new System.Drawing.Size(696, 369);
			this.esvgControl1.TabIndex = 6;
			// 
			// buttonPrevious
			// 
			this.buttonPrevious.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonPrevious.BackColor = System.Drawing.Color.LightGray;
			this.buttonPrevious.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonPrevious.BackgroundImage")));
			this.buttonPrevious.BackgroundImageLayout = Dorvodor.CE.Windows.Forms.ImageLayout.Center;
			this.buttonPrevious.FlatAppearance.TransparentColor = System.Drawing.Color.Transparent;
			this.buttonPrevious.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Bold);
			this.buttonPrevious.Location = new System.Drawing.Point(3, 168);
			this.buttonPrevious.Name = "buttonPrevious";
			this.buttonPrevious.Size = new System.Drawing.Size(40, 60);
			this.buttonPrevious.TabIndex = 1;
			this.buttonPrevious.Click += new System.EventHandler(this.buttonPrevious_Click);
			// 
			// buttonNext
			// 
			this.buttonNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonNext.BackColor = System.Drawing.Color.LightGray;
			this.buttonNext.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonNext.BackgroundImage")));
			this.buttonNext.BackgroundImageLayout = Dorvodor.CE.Windows.Forms.ImageLayout.Center;
			this.buttonNext.FlatAppearance.TransparentColor = System.Drawing.Color.Transparent;
			this.buttonNext.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Bold);
			this.buttonNext.Location = new System.Drawing.Point(657, 168);
			this.buttonNext.Name = "buttonNext";
			this.buttonNext.Size = new System.Drawing.Size(40, 60);
			this.buttonNext.TabIndex = 2;
			this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
			// 
			// RepairConnectImageView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.buttonPrevious);
			this.Controls.Add(this.buttonNext);
			this.Controls.Add(this.buttonZoomOut);
			this.Controls.Add(this.buttonZoomIn);
			this.Controls.Add(this.labelDescription);
			this.Controls.Add(this.esvgControl1);
			this.Controls.Add(this.touchImageViewer1);
			this.Name = "RepairConnectImageView";
			this.Size = new System.Drawing.Size(700, 400);
			this.ResumeLayout(false);
		}

		#endregion

		private Dorvodor.IQ.TouchControls.TouchImageViewer touchImageViewer1;
		private Dorvodor.Prolink.Controls.ProlinkLabel labelDescription;
		private System.Windows.Forms.Button buttonZoomIn;
		private System.Windows.Forms.Button buttonZoomOut;
		private Dorvodor.CE.Windows.Forms.ButtonEx buttonNext;
		private Dorvodor.CE.Windows.Forms.ButtonEx buttonPrevious;
		private Jalvirix.eSVG.ESVGControl esvgControl1;
	}
}
