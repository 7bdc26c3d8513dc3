using System;
using OpenNETCF.IoC.UI;
using System.Drawing;

namespace Dorvodor.Prolink.Main.Views
{
    /// <summary>
    /// The view for displaying images full screen
    /// </summary>
    public interface IFullScreenImageView : Dorvodor.Prolink.Infrastructure.Interfaces.IProlinkView
    {
        /// <summary>
        /// Event fired when the print button is clicked
        /// </summary>
        event EventHandler Print; 
    
        /// <summary>
        /// Gets or sets the image
        /// </summary>
        Image Image { get; set; }

        /// <summary>
        /// Gets or sets raw SVG data.
        /// </summary>
        byte[] SvgData { get; set; }


        /// <summary>
        /// Returns the displayed picture as a bitmap, which the Print event can use whether the
        /// source was Image or SvgData.
        /// </summary>
        Bitmap GetImage();

    }
}
