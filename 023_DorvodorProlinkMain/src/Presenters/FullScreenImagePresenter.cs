/*
 * Presenter for a full-screen image view that forwards Image and SvgData straight to the view and
 * handles three of its events. Going back calls the application controller. Disposal removes the
 * presenter from RootWorkItem. Printing hands GetReport to the print service, which builds a
 * report from three views looked up by name.
 */
using System;
using System.Drawing;
using Dorvodor.IQ.Reporting;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main.Reports;
using Dorvodor.Prolink.Main.Views;
using OpenNETCF.IoC;

namespace Dorvodor.Prolink.Main.Presenters
{
	public class FullScreenImagePresenter
	{
		public FullScreenImagePresenter(IFullScreenImageView view)
		{
			IFullScreenImageView = view;
			IFullScreenImageView.Disposed += IFullScreenImageView_Disposed;
			IFullScreenImageView.NavigateBack += IFullScreenImageView_NavigateBack;
			IFullScreenImageView.Print += IFullScreenImageView_Print;
		}
		
		public IFullScreenImageView IFullScreenImageView
		{
			get;
			private set;
		}
		
		[ServiceDependency]
		IPrintReportService PrintReportService
		{
			get;
			set;
		}
		
		public Image Image
		{
			get { return IFullScreenImageView.Image; }
			set { IFullScreenImageView.Image = value; }
		}
		
		public byte[] SvgData
		{
			get { return IFullScreenImageView.SvgData; }
			set { IFullScreenImageView.SvgData = value; }
		}
		
		/// <summary>
		/// Fills the report inside RootWorkItem.Invoke and returns it after that call. Each named
		/// view is optional, so a missing one leaves its report fields as the new report had them.
		/// </summary>
		IReport GetReport()
		{
			RepairConnectReport report = new RepairConnectReport();
			
			RootWorkItem.Invoke(
				new Action(
					() =>
					{
						// The fault view supplies the heading and description, the full-screen
						// view supplies the image, and the image view supplies the caption.
						IFaultView faultView = RootWorkItem.SmartParts.Get<IFaultView>("view:Faults");
						
						if (faultView != null)
						{
							report.Heading = faultView.FaultTitleId;
							report.FaultDescription = faultView.FaultTitleDescription;
						}
						
						IFullScreenImageView fullScreenImageView = RootWorkItem.SmartParts.Get<IFullScreenImageView>("view:FullScreenImage");
						
						if (fullScreenImageView != null)
						{
							report.Image = fullScreenImageView.GetImage();
						}
						
						IRepairConnectImageView repairConnectImageView = RootWorkItem.SmartParts.Get<IRepairConnectImageView>("view:RepairConnectImage");
						
						if (repairConnectImageView != null)
						{
							report.ImageCaption = repairConnectImageView.ImageDescription;
						}
					}));

			return report;
		}

		/// <summary>
		/// Drops this presenter from RootWorkItem.Items once its view is disposed.
		/// </summary>
		void IFullScreenImageView_Disposed(object sender, EventArgs e)
		{
			RootWorkItem.Items.Remove(this);
		}

		void IFullScreenImageView_NavigateBack(object sender, EventArgs e)
		{
			ApplicationController.NavigateBack();
		}

		void IFullScreenImageView_Print(object sender, EventArgs e)
		{
			// GetReport is passed as a delegate, so the report is built when the print service
			// calls it, not here.
			PrintReportService.Start(new GetReportHandler(GetReport), true);
		}
	}
}
