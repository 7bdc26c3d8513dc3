using System.Windows.Forms;

namespace Dorvodor.Prolink.Controls
{
	partial class Battery
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if ( alphaImageAC != null )
				{
					alphaImageAC.Dispose();
				}

				if ( alphaImageBatteryFull != null )
				{
					alphaImageBatteryFull.Dispose();
				}

				if ( alphaImageBatteryHalf != null )
				{
					alphaImageBatteryHalf.Dispose();
				}

				if ( alphaImageBatteryQuarter != null )
				{
					alphaImageBatteryQuarter.Dispose();
				}
			}

			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}

			base.Dispose( disposing );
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
			// Battery
			//
			this.Font = new System.Drawing.Font( "Tahoma", 8F, System.Drawing.FontStyle.Regular );
			this.ResumeLayout( false );

		}

		#endregion
	}
}
