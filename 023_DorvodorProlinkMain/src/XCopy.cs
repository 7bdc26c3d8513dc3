namespace Dorvodor.Prolink.Main
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using Dorvodor.Prolink.Common;

    /// <summary>
    /// Copies a file in blocks, reporting the bytes copied after each block. A failed copy throws
    /// <see cref="Win32Exception"/>, as the system copy does.
    /// </summary>
    internal static class XCopy
    {
        private const int BlockSize = 64 * 1024;

        /// <param name="restartable">Whether an interrupted copy may be resumed; a copy here always starts over.</param>
        public static void Copy(string source, string destination, bool overwrite, bool restartable,
            DownloadProgressChangedEventHandler progress)
        {
            try
            {
                using (var input = new FileStream(source, FileMode.Open, FileAccess.Read))
                using (var output = new FileStream(destination, overwrite ? FileMode.Create : FileMode.CreateNew, FileAccess.Write))
                {
                    long total = input.Length;
                    long copied = 0;
                    var buffer = new byte[BlockSize];
                    int read;
                    while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        output.Write(buffer, 0, read);
                        copied += read;
                        if (progress != null)
                        {
                            int percentage = total == 0 ? 100 : (int)(copied * 100 / total);
                            progress(null, new DownloadProgressChangedEventArgs(percentage, null, copied, total));
                        }
                    }
                }
            }
            catch (IOException ex)
            {
                throw new Win32Exception(ex.HResult & 0xFFFF, ex.Message);
            }
            catch (UnauthorizedAccessException ex)
            {
                throw new Win32Exception(5, ex.Message);
            }
        }
    }
}
