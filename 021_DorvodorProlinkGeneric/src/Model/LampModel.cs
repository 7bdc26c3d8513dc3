/*
 * Holds the data for one lamp: a description and status string, plus an image for each of the on
 * and off states. Implements IDisposable so that whoever owns the model also releases both images.
 */
using Dorvodor.IQ.Graph;
using System;
using Dorvodor.IQ.AlphaControls;

namespace Dorvodor.Prolink.Generic.Model
{
    public class LampModel:IDisposable
    {
        public string Description { get; set; }

        public string Status { get; set; }
        
        public AlphaImage OnImage { get; set; }
       
        public AlphaImage OffImage { get; set; }

        public LampModel()
        {

        }
        public LampModel(string description, string status,AlphaImage onImage,AlphaImage offImage)
        {
             this.Description = description;
             this.Status = status;
             this.OnImage = onImage;
             this.OffImage = offImage;
        }

        /// <summary>
        /// Each image is checked for null on its own, so a lamp built with the parameterless
        /// constructor, or with only one image, still disposes without error.
        /// </summary>
        public void Dispose()
        {
            if (this.OnImage != null)
            {
                this.OnImage.Dispose();
            }
            if (this.OffImage != null)
            {
                this.OffImage.Dispose();
            }
        }
    }
}
