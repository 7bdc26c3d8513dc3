namespace Dorvodor.IQ.Common
{
    using System.IO;

    public static class FileHelper
    {
        /// <summary>
        /// Deletes a file, read-only or not. A missing file or folder is not an error.
        /// </summary>
        public static void DeleteFile(string path)
        {
            if (File.Exists(path))
            {
                SetReadonlyFlag(path, false);
                File.Delete(path);
            }
        }

        /// <summary>
        /// Sets or clears the read-only attribute; a missing file is left alone.
        /// </summary>
        public static void SetReadonlyFlag(string path, bool isReadonly)
        {
            if (!File.Exists(path))
            {
                return;
            }

            FileAttributes attributes = File.GetAttributes(path);
            attributes = isReadonly ? attributes | FileAttributes.ReadOnly : attributes & ~FileAttributes.ReadOnly;
            File.SetAttributes(path, attributes);
        }
    }
}
