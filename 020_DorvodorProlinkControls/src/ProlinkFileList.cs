using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using Microsoft.Win32;


namespace Dorvodor.Prolink.Controls
{
    public class ProlinkFileList : ProlinkList
    {
        #region Instance Variables

        // Current file pattern for displaying
        private string searchPattern;

		// Defines the current directory to be displayed
		private string currentDirectory;

		// Defines the initial directory to be displayed
		private string initialDirectory;

		// Defines whether the list display All directories or just external drives
		private bool listExternalDrivesOnly;
		private string usbDrive;
		private string sdCard;

        private System.ComponentModel.IContainer components;

        #endregion

        #region Form Constructor

        public ProlinkFileList()
		{
            InitializeComponent();
            initialDirectory = "\\";
            this.searchPattern = "*";

            this.usbDrive = this.GetUsbDrive();
            this.sdCard = this.GetSdCard();

            this.IconList = new ProlinkIconList();
            this.IconList.IconSize = new Size(32, 32);

            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                // load system images in
                this.IconList.Icons.Add(this.GetFileTypeIcon(new FileItem("\\", true)));
                // GetFileTypeIcon looks only at the extension, so these names need not exist on
                // disk.
                this.IconList.Icons.Add(this.GetFileTypeIcon(new FileItem("test.cal", false)));
                this.IconList.Icons.Add(this.GetFileTypeIcon(new FileItem("test.pdf", false)));
                this.IconList.Icons.Add(this.GetFileTypeIcon(new FileItem("test.txt", false)));
            }
        }

        #endregion

        #region Events

        #region CurrentDirectoryChanged

		/// <summary>
		/// Occurs when the directory in <see cref="CurrentDirectory"/> changes.
		/// </summary>
		public event EventHandler CurrentDirectoryChanged;

		/// <summary>
		/// Raises the <see cref="CurrentDirectoryChanged" /> event.
		/// </summary>
		/// <param name="e">Contains event data.</param>
		protected virtual void OnCurrentDirectoryChanged(EventArgs e)
		{
			if ( CurrentDirectoryChanged != null)
				CurrentDirectoryChanged( this, e );
		}

        #endregion

        #region FileItemsLoaded

        public event EventHandler FileItemsLoaded;

        /// <summary>
        /// Raises the <see cref="FileItemsLoaded" /> event.
        /// </summary>
        /// <param name="e">Contains event data.</param>
        protected virtual void OnFileItemsLoaded(EventArgs e)
        {
            if ( FileItemsLoaded != null)
                FileItemsLoaded( this, e );
        }

        #endregion

        #region FileItemActivated

        /// <summary>
        /// Occurs when the user activates a file item.
        /// </summary>
        public event FileItemEventHandler FileItemActivated;

        /// <summary>
        /// Raises the <see cref="FileItemActivated" /> event.
        /// </summary>
        /// <param name="e">Contains event data.</param>
        protected virtual void OnFileItemActivated(FileItemEventArgs e)
        {
            if ( FileItemActivated != null)
                FileItemActivated( this, e );
        }

        #endregion

        #region FileItemSelected

        /// <summary>
        /// Occurs when a file item in the list is selected.
        /// </summary>
        public event FileItemEventHandler FileItemSelected;

        /// <summary>
        /// Raises the <see cref="FileItemSelected" /> event.
        /// </summary>
        /// <param name="e">Contains event data.</param>
        protected virtual void OnFileItemSelected(FileItemEventArgs e)
        {
            if ( FileItemSelected != null)
                FileItemSelected( this, e );
        }

        #endregion

        #endregion

        #region Properties

		/// <summary>
		/// Gets the full path to the current directory from which the file items are populated in the listing.
		/// </summary>
		public string CurrentDirectory 
		{
			get
			{
				// A null path is reported as an empty string, so callers never get null.
				if( this.currentDirectory != null)
					return currentDirectory;
				else
					return string.Empty;
			}

			internal set
			{
				// The event fires only when the path actually changes.
				if(currentDirectory != value )
				{
					currentDirectory = value;

					OnCurrentDirectoryChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Gets or sets the initial directory to load file items within the Object Store.
		/// </summary>
		public string InitialDirectory
		{
			get
			{
				if( this.initialDirectory != null)
					return initialDirectory;
				else
					return string.Empty;
			}

			set
			{
				if(initialDirectory != value )
				{
					// Setting the initial directory also moves the current directory, but writes
					// the field directly, so CurrentDirectoryChanged is not raised.
					initialDirectory = value;
					currentDirectory = value;
				}
			}
		}


        /// <summary>
        /// Gets or sets the current file pattern to display (Example:  "*.*" or "*.pdf"), 
        /// the current default is to display all file items " * "
        /// </summary>
        public string SearchPattern
        {
            get
            {
				if( this.searchPattern != null)
					return searchPattern ;
				else
					return string.Empty;
            }

            set
            {
				searchPattern = value;
            }
        }


		/// <summary>
		/// Gets or sets whether the list display All directories or just external drives
		/// </summary>
		public bool ListExternalDrivesOnly
		{
			get {return this.listExternalDrivesOnly;}
			set {this.listExternalDrivesOnly = value;}
		}

        #endregion

        #region Internal Methods

        private FileItem[] GetFileItems(string path, string searchPattern)
		{
			List<FileItem> fileItems = new List<FileItem>();

			//load directories
			string[] directories = Directory.GetDirectories(path);
			Array.Sort(directories); 

			// if this is the root path and we're suppose to display external drives only
			if( path == "\\" && (this.listExternalDrivesOnly == true) )
			{
				foreach(string directory in directories)
				{
					//needs to happen before we add it to the list (compared by name: under Mono the root's entries read "\/Name")
					string drive = "\\" + Path.GetFileName(directory);
					if( ((drive == this.usbDrive) || (drive == this.sdCard)) )
					{
						fileItems.Add(new FileItem(drive, true));
					}
				}

			}
			else
			{
				// load up the directories
				foreach(string directory in directories)
				{
					// Directories always come before files, and each group is sorted on its own.
					fileItems.Add(new FileItem(directory, true));
				}

				// load up the files
				string[] files = Directory.GetFiles( path, searchPattern);
				Array.Sort(files);
				foreach(string file in files)
				{
					fileItems.Add(new FileItem(file, false));
				}
			}

			return fileItems.ToArray();
		}


		private string GetUsbDrive()
		{
			// The registry key and its Folder value must exist, otherwise this throws and so does
			// the constructor. The result is the folder name after a leading "\\", in the same
			// form as the entries Directory.GetDirectories("\\") returns.
			using (RegistryKey usbKey = Registry.LocalMachine.OpenSubKey("System\\StorageManager\\Profiles\\USBHDProfile"))
			{
				return ( "\\" + usbKey.GetValue("Folder").ToString());
			}
		}

		private string GetSdCard()
		{
			using (RegistryKey sdKey = Registry.LocalMachine.OpenSubKey("System\\StorageManager\\Profiles\\SDMemory"))
			{
				return ( "\\" + sdKey.GetValue("Folder").ToString());
			}
		}

		
		/// <summary>
		/// Loads the current file items into the list.
		/// </summary>
		public void LoadFiles()
		{
			
			// A null or empty current directory means the root.
			if(string.IsNullOrEmpty(currentDirectory))
				currentDirectory = "\\";

			LoadFiles(currentDirectory, SearchPattern);
		}


        private void LoadFiles(string path, string searchPattern)
		{
            // associate system image index with image list index
            Dictionary<string, int> imageIndexMap = new Dictionary<string, int>();

			//temporary List
			List<FileItem> fileItemList = new List<FileItem>();

			//load FileItem objects
			FileItem[] fileItems;
			try 
			{
				// On an IOException the list is still rebuilt, empty apart from a possible ".."
				// entry, and FileItemsLoaded still fires.
				fileItems = GetFileItems( path, searchPattern );
				fileItemList.AddRange(fileItems);	
			}
			catch (IOException)
			{
				// permission exception on some folders, we'll ignore for now
			}
			catch (UnauthorizedAccessException)
			{
				// permission exception on some folders, we'll ignore for now
			}

			BeginUpdate();
			Items.Clear();
            // Icons are cleared together with the items so image indexes restart at zero and refer
            // only to this load.
            IconList.Icons.Clear();

			// Add the UP Directory option
			if ( (path.IndexOf(initialDirectory) != -1) && (path.Length > initialDirectory.Length) )
			{
				ProlinkListItem item = new ProlinkListItem("..");
				Items.Add(item);
			}

			// Add the files and folders
            foreach (FileItem fileItem in fileItemList)
            {
                // load icon
                Icon icon;
                // Icons are cached per system image index and, for files, extension, so items
                // sharing both reuse the icon picked for the first such item in this load.
                string iconKey = fileItem.IsDirectory ? fileItem.SystemImageIndex.ToString()
                    : fileItem.SystemImageIndex.ToString() + "|" + Path.GetExtension(fileItem.FullName);
                if ( false == imageIndexMap.ContainsKey(iconKey))
                {
                    icon = this.GetFileTypeIcon(fileItem);
                    if(icon == null)
                        icon = fileItem.GetLargeIcon();

                    this.IconList.Icons.Add(icon);

                     // map system image index to custom image index
                    imageIndexMap.Add(iconKey, this.IconList.Icons.Count - 1);
                }

                // assort ListViewItem
                ProlinkListItem item = new ProlinkListItem(fileItem.DisplayName);
                item.ImageIndex = imageIndexMap[iconKey];
                // The ".." entry carries no Tag. OnItemActivate and OnSelectedIndexChanged rely on
                // that null to tell it apart from real entries.
                item.Tag = fileItem;

                Items.Add(item);
            }

			EndUpdate();

			OnFileItemsLoaded(EventArgs.Empty);
		}

		private Icon GetFileTypeIcon(FileItem fileItem)
		{
			if(fileItem.IsDirectory)
				return fileItem.GetLargeIcon();

			string extension = System.IO.Path.GetExtension(fileItem.FullName);

			// The match is case-sensitive, so ".PDF" returns null and the caller falls back to the
			// file's own large icon.
			switch(extension)
			{
				case(".cal"):  return (Properties.Resources.cal);
				case(".pdf"): return (Properties.Resources.pdf);
				case(".txt"): return (Properties.Resources.txt);
			}
			return null;
		}

        #endregion

        #region Protected Methods

        protected override void OnItemActivate(EventArgs e)
        {
			// Get the file item
			FileItem fileItem = this.SelectedItem.Tag as FileItem;

			if (fileItem == null)
			{
				// The parent is everything before the last separator. "\\USB\\Docs" gives "\\USB",
				// and "\\USB" gives an empty string, which LoadFiles turns back into the root
				// "\\".
				int dirTopIndex = currentDirectory.LastIndexOfAny(new char[] { '\\', Path.DirectorySeparatorChar });
				string parentDirectory = currentDirectory;
				if(dirTopIndex != -1)
				{
					parentDirectory = currentDirectory.Substring(0,dirTopIndex);
				}
				
				this.CurrentDirectory = parentDirectory;
				this.LoadFiles();
			}
			else if (fileItem.IsDirectory)
			{
				this.CurrentDirectory = fileItem.FullName;
				this.LoadFiles();
			}
			else
			{
				OnFileItemActivated(new FileItemEventArgs(fileItem));
			}

			// Base handling runs only after the navigation or FileItemActivated has been done.
			base.OnItemActivate(e);
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
			this.Refresh();

			if (this.SelectedItem != null)
			{
				FileItem fileItem = this.SelectedItem.Tag as FileItem;

				// The ".." entry raises no FileItemSelected.
				if (fileItem != null)
				{
					OnFileItemSelected(new FileItemEventArgs(fileItem));
				}
			}

			base.OnSelectedIndexChanged(e);
        }

        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if(components != null)
                    components.Dispose();
            }
            
            base.Dispose(disposing);
        }

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// ProlinkFileList
			// 
			this.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			ItemHeight = 40;
			this.ResumeLayout(false);
		}

		#endregion
    }
}
