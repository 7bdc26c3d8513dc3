using System;
using System.Linq;
using System.IO;
using System.Drawing;

namespace Dorvodor.Prolink.Common
{
    /// <summary>
    /// Helper for finding logos
    /// </summary>
    public static class LogoHelper
    {
        /// <summary>
        /// Gets the logo from an expected directory and filename format
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="size">The size.</param>
        /// <returns></returns>
        public static Bitmap GetLogo(string path, Size size)
        {
            // A null or empty path gives null instead of an exception; callers must handle null.
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }

            //Example: logo150x150.png
            string logo = string.Format("logo{0}x{1}.png", size.Width, size.Height);
            // The file name is built from the requested size, so a 150x150 size looks for
            // logo150x150.png in that folder.
            logo = Path.Combine(path, logo);

            if (File.Exists(logo))
            {
                // An image that cannot be loaded also gives null, so callers cannot tell it apart
                // from a missing file.
                try
                {
                    return new Bitmap(logo);
                }
                catch (Exception)
                {
                }
            }
            return null;
        }
    }
}
