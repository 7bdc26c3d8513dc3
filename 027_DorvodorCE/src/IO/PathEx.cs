namespace Dorvodor.CE.IO
{
    public static class PathEx
    {
        /// <summary>
        /// The characters a file name may not hold on the device's file system (as on Windows),
        /// whatever the host's own rules.
        /// </summary>
        public static char[] GetInvalidFileNameChars()
        {
            char[] chars = new char[41];
            for (int i = 0; i < 32; i++)
            {
                chars[i] = (char)i;
            }
            "\"<>|:*?\\/".CopyTo(0, chars, 32, 9);
            return chars;
        }
    }
}
