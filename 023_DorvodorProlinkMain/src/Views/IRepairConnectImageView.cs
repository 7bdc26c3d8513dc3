using System;
using System.Drawing;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Prolink.Main.Views
{
    /// <summary>
    /// The interface for displaying images
    /// </summary>
    public interface IRepairConnectImageView : Dorvodor.Prolink.Infrastructure.Interfaces.IProlinkView
    {
        /// <summary>
        /// Event fired when the print button is clicked.
        /// </summary>
        event EventHandler Print;

        /// <summary>
        /// Event fired when the user chooses to see the next image
        /// </summary>
        event EventHandler ShowNextImage;

        /// <summary>
        /// Event fired when the user chooses to see the previous image
        /// </summary>
        event EventHandler ShowPreviousImage;

        /// <summary>
        /// Event fired when the user chooses to view the image full screen.
        /// </summary>
        event EventHandler ViewFullScreen;

        /// <summary>
        /// Gets or sets the current image number.
        /// </summary>
        int ImageNumber { get; set; }

        /// <summary>
        /// Gets or sets the image count.
        /// </summary>
        int ImageCount { get; set; }

        /// <summary>
        /// Gets or sets the current image description
        /// </summary>
        string ImageDescription { get; set; }

        /// <summary>
        /// Gets the image associated with the current page
        /// </summary>
        /// <returns>The image of the current page</returns>
        Bitmap GetImage();

        /// <summary>
        /// Shows an image.
        /// </summary>
        void ShowImage(Image image);

        /// <summary>
        /// Shows raw svg data
        /// </summary>
        void ShowSvg(byte[] data);
    }
}
