/*
 * Pages through a set of RepairConnect images, fetching each from the RepairConnect service on a
 * pool thread while a busy dialog is shown, and supports full-screen viewing and printing. The
 * view's ImageNumber is the shared position: -1 means nothing is shown yet, and any other value is
 * the one-based number of the current image. Next and previous are derived from it. Connector and
 * locator types are fetched as an Image into image, and diagram types as bytes into data. The
 * completion step, run through RootWorkItem.Invoke, picks the display path from whichever field is
 * set.
 */
namespace Dorvodor.Prolink.Main.Presenters {
    using System;
    using System.Drawing;
    using System.Net;
    using System.Threading;
    using System.Diagnostics.CodeAnalysis;
    using Renrizo.RepairConnect.Sdk.ServiceProxy.Models;
    using Dorvodor.IQ.Reporting;
    using Dorvodor.Prolink.Main;
    using Dorvodor.Prolink.Main.Entities;
    using Dorvodor.Prolink.Main.Reports;
    using Dorvodor.Prolink.Main.Views;
    using Dorvodor.Prolink.Infrastructure.Services;
    using OpenNETCF.IoC;
    using OpenNETCF.IoC.UI;
    using OpenNETCF.Threading;
    using Strings = Dorvodor.Prolink.Main.Strings;
    using System.Collections.Generic;

    public class RepairConnectImagePresenter : IDisposable {
        public RepairConnectImagePresenter(IRepairConnectImageView view) {
            this.IRepairConnectImageView = view;
            // -1 marks that no image has been loaded, which makes activation show index 0.
            this.IRepairConnectImageView.ImageNumber = -1;

            this.IRepairConnectImageView.Activated += this.IRepairConnectImageView_Activated;
            this.IRepairConnectImageView.Disposed += this.IRepairConnectImageView_Disposed;

            this.IRepairConnectImageView.Print += this.IRepairConnectImageView_Print;
            this.IRepairConnectImageView.ShowNextImage += this.IRepairConnectImageView_ShowNextImage;
            this.IRepairConnectImageView.ShowPreviousImage += this.IRepairConnectImageView_ShowPreviousImage;
            this.IRepairConnectImageView.ViewFullScreen += this.IRepairConnectImageView_ViewFullScreen;
        }

        public IRepairConnectImageView IRepairConnectImageView { get; private set; }
        
        [ServiceDependency]
        IMessageDialogService MessageDialogService { get; set; }

        [ServiceDependency]
        IPrintReportService PrintReportService { get; set; }

        [ServiceDependency]
        IRepairConnectService RepairConnectService { get; set; }

        [ServiceDependency]
        ITaskDialogService TaskDialogService { get; set; }

        /// <summary>
        /// Replacing the set resets the position, so the next activation starts again from the
        /// first image.
        /// </summary>
        public RepairConnectImageSet ImageSet {
            get {
                return this.imageSet;
            }
            set {
                this.imageSet = value;
                this.IRepairConnectImageView.ImageNumber = -1;
            }
        }

        RepairConnectImageSet imageSet;
        Image image;
        byte[] data;

        /// <summary>
        /// The fault view and this view are read inside RootWorkItem.Invoke and copied to locals,
        /// and the report is built from those locals once Invoke returns. If no "view:Faults" smart
        /// part exists, heading and description stay null.
        /// </summary>
        IReport GetReport() {
            string heading = null;
            string description = null;
            string caption = null;
            Bitmap bitmap = null;
            RootWorkItem.Invoke(new Action(() => {
                IFaultView faultView = RootWorkItem.SmartParts.Get<IFaultView>("view:Faults");
                if (faultView != null) {
                    heading = faultView.FaultTitleId;
                    description = faultView.FaultTitleDescription;
                }
                caption = this.IRepairConnectImageView.ImageDescription;
                bitmap = this.IRepairConnectImageView.GetImage();
            }));
            return new RepairConnectReport {
                FaultDescription = description,
                Heading = heading,
                Image = bitmap,
                ImageCaption = caption
            };
        }
        
        /// <summary>
        /// imageIndex is zero-based while ImageNumber is one-based, so index 0 shows as 1. A null
        /// or empty set does nothing. Description, count and number are set before the fetch
        /// starts, so the view shows them while loading.
        /// </summary>
        private void ShowImage(int imageIndex) {
            if(this.ImageSet != null && this.ImageSet.ImageItems != null && this.ImageSet.ImageItems.Count > 0) {
                ImageItem imageItem = this.ImageSet.ImageItems[imageIndex];
                this.IRepairConnectImageView.ImageDescription = this.GetImageDescription(this.ImageSet);
                this.IRepairConnectImageView.ImageCount = this.ImageSet.ImageItems.Count;
                this.IRepairConnectImageView.ImageNumber = imageIndex + 1;
                this.TaskDialogService.Show(Strings.RepairConnectLoadingImage);
                ThreadPool.QueueUserWorkItem(this.GetImageThread, imageItem);
            }
        }
        
        void IRepairConnectImageView_Activated(object sender, GenericEventArgs<ISmartPart> e) {
            if(this.IRepairConnectImageView.ImageNumber == -1) {
                this.ShowImage(0);
            }
        }

        void IRepairConnectImageView_Disposed(object sender, EventArgs e) {
            RootWorkItem.Items.Remove(this);
        }

        void IRepairConnectImageView_Print(object sender, EventArgs e) {
            this.PrintReportService.Start(this.GetReport, true);
        }

        void IRepairConnectImageView_ShowNextImage(object sender, EventArgs e) {
            // ImageNumber already equals the current index plus one, so passing it moves forward:
            // with image 2 shown, index 2 loads image 3.
            int number = this.IRepairConnectImageView.ImageNumber;
            this.ShowImage(number);
        }

        void IRepairConnectImageView_ShowPreviousImage(object sender, EventArgs e) {
            // Subtracting 2 turns the one-based number into the previous zero-based index: with
            // image 3 shown, index 1 loads image 2.
            int number = this.IRepairConnectImageView.ImageNumber - 2;
            this.ShowImage(number);
        }

        void IRepairConnectImageView_ViewFullScreen(object sender, EventArgs e) {
            // Raster types pass the Image and diagram types pass the byte data, matching the field
            // GetImageThread filled for that type.
            switch (this.imageSet.ImageType) {
            case RepairConnectImageType.Connector:
            case RepairConnectImageType.Locator:
                ApplicationController.NavigateTo("FullScreenImage", this.image);
                break;
            case RepairConnectImageType.SystemDiagram:
            case RepairConnectImageType.ComponentDiagram:
                ApplicationController.NavigateTo("FullScreenImage", this.data);
                break;
            default:
                break;
            }
        }

        /// <summary>
        /// Falls back to the set's Text when there is no component; image types without a format
        /// string use the bare component name.
        /// </summary>
        string GetImageDescription(RepairConnectImageSet item) {
            if (item.Component != null) {
                switch (item.ImageType) {
                case RepairConnectImageType.Connector:
                    return string.Format(Strings.RepairConnectConnectorFormat, item.Component.Name);
                case RepairConnectImageType.Locator:
                    return string.Format(Strings.RepairConnectLocatorFormat, item.Component.Name);
                case RepairConnectImageType.SystemDiagram:
                    return string.Format(Strings.RepairConnectSystemDiagramFormat, item.Component.Name);
                case RepairConnectImageType.ComponentDiagram:
                    return string.Format(Strings.RepairConnectComponentDiagramFormat, item.Component.Name);
                default:
                    return item.Component.Name;
                }
            }
            return item.Text;
        }

        /// <summary>
        /// Raster types fill image and wiring types fill data. The other field is cleared first,
        /// so a fetch that returns null leaves both empty.
        /// </summary>
        void GetImageThread(object state) {
            var imageItem = (ImageItem)state;
            Exception exception = null;
            try {
                switch (this.ImageSet.ImageType) {
                case RepairConnectImageType.Connector:
                case RepairConnectImageType.Locator:
                    this.data = null;
                    this.image = this.RepairConnectService.GetImage(imageItem);
                    break;
                case RepairConnectImageType.SystemDiagram:
                case RepairConnectImageType.ComponentDiagram:
                    this.image = null;
                    this.data = this.RepairConnectService.GetWiringImage(imageItem);
                    break;
                default:
                    break;
                }
            }
            catch(Exception ex) {
                // The exception is kept rather than rethrown, so GetImageComplete can report it.
                exception = ex;
            }

            RootWorkItem.Invoke(new Action(() => {
                this.GetImageComplete(exception);
            }));
        }

        /// <summary>
        /// A fetch that returns nothing closes the dialog, shows an error and navigates back. A
        /// thrown exception only shows a message and stays on the page, with WebException mapped to
        /// the could-not-connect text. For raster images the dialog is hidden after the image is
        /// shown, and for SVG before.
        /// </summary>
        void GetImageComplete(Exception exception) {
            if(exception == null) {
                if (this.data == null && this.image == null) {
                    this.TaskDialogService.Hide();
                    this.MessageDialogService.ShowDialog(Strings.ErrorLoadingImage);
                    ApplicationController.NavigateBack(this.IRepairConnectImageView.Workspace);
                }
                else if(this.data != null) {
                    // SVG data format
                    this.TaskDialogService.Hide();
                    this.IRepairConnectImageView.ShowSvg(this.data);
                }
                else {
                    // Jpg, Gif, Png, etc.
                    this.IRepairConnectImageView.ShowImage(this.image);
                    this.TaskDialogService.Hide();
                }

            }
            else {
                this.TaskDialogService.Hide();
                if(exception is WebException) {
                    this.MessageDialogService.ShowDialog(Strings.RepairConnectCouldNotConnect);
                }
                else {
                    this.MessageDialogService.ShowDialog(exception.Message);
                }
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "There is a disposed check.")]
        public void Dispose() {
            // Only the Image needs disposing; data is a plain byte array.
            if (this.image != null)
                this.image.Dispose();
        }
    }
}
