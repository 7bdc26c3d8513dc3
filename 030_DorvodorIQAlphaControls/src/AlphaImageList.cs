namespace Dorvodor.IQ.AlphaControls
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;

    /// <summary>
    /// Images drawn at ImageSize by the controls that use the list; disposing the list disposes
    /// them.
    /// </summary>
    public class AlphaImageList : IDisposable
    {
        public AlphaImageList()
        {
            ImageSize = new Size(16, 16);
            Images = new List<AlphaImage>();
        }

        public Size ImageSize { get; set; }

        public List<AlphaImage> Images { get; private set; }

        public void Dispose()
        {
            foreach (AlphaImage image in Images)
            {
                image.Dispose();
            }
            Images.Clear();
        }
    }
}
