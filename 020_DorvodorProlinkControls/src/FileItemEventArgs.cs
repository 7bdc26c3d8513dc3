using System;

namespace Dorvodor.Prolink.Controls
{
    /// <summary>
    /// Event data for a file list item that was selected or activated.
    /// </summary>
    public class FileItemEventArgs : EventArgs
    {
        private FileItem fileItem;

        public FileItemEventArgs(FileItem fileItem)
        {
            this.fileItem = fileItem;
        }

        public FileItem FileItem
        {
            get { return fileItem; }
        }
    }
}
