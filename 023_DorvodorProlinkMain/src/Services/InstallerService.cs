/*
 * Installs a batch of CAB items using three worker threads that share the item list. One thread
 * copies items whose link does not start with http, and another downloads the http ones; both
 * write into the install-files folder. The third thread walks the list in order, waits on each
 * item until its transfer ends, and then installs the ones that transferred. Each status or
 * progress change raises StatusChanged, mostly on these worker threads, and InstallComplete fires
 * from the install thread after the last item. A second batch cannot start while one is running.
 */
namespace Dorvodor.Prolink.Main.Services
{
    #region -- usings --

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Threading;
    using Dorvodor.Prolink.Common;
    using Dorvodor.Prolink.Infrastructure.Entities;
    using Dorvodor.Prolink.Infrastructure.Services;
    using Dorvodor.IQ.CabSupport;
    using Dorvodor.IQ.Common;
    using Dorvodor.IQ.Platform;
    using Dorvodor.IQ.Platform.ActivationCodeDecoder;
    using OpenNETCF.IoC;
    using InstallHelper = Dorvodor.IQ.Platform.InstallHelper;

    #endregion

    /// <summary>
    /// This InstallerService is responsible for the installation of new VDS
    /// modules.  It receives a list of CAB items and it manages the process
    /// of installing the CAB items.
    /// </summary>
    public class InstallerService : IInstallerService
    {
        #region -- Fields --

        private readonly ISettings settings;

		/// <summary>
		/// The batch passed to BeginInstallCabs. It is enumerated by all three threads, so it must
		/// yield the same CabItem instances each time.
		/// </summary>
		private IEnumerable<ICabItem> cabItems;

		/// <summary>
		/// The item being copied right now, or null. ReportCopyProgress uses it to know which item
		/// the progress belongs to.
		/// </summary>
		private Entities.CabItem copyCabItem;

		/// <summary>
		/// Same role as copyCabItem, for the item currently being downloaded.
		/// </summary>
		private Entities.CabItem downloadCabItem;

		private Thread copyThread;

		private Thread downloadThread;

		private Thread installThread;

		/// <summary>
		/// True from BeginInstallCabs until the install thread has finished the batch.
		/// </summary>
		private bool running;

		/// <summary>
		/// Set once any CAB installs, and never cleared by this class.
		/// </summary>
		private bool rebootRequired;

        #endregion

        #region -- Events --

		/// <summary>
		/// Occurs when the install files have been installed
		/// </summary>
		public event EventHandler InstallComplete;

		/// <summary>
		/// Occurs when the status of an installation item has changed
		/// </summary>
		public event EventHandler<GenericEventArgs<ICabItem>> StatusChanged;

        #endregion

        #region -- Constructors --

        /// <summary>
        /// Constructs an InstallerService object
        /// </summary>
        [InjectionConstructor]
        public InstallerService([ServiceDependency] ISettings settings)
        {
            this.settings = settings;            
        }

        #endregion

        #region -- Properties --

        /// <summary>
        /// Gets a flag that indicates the instrument should reboot after 
        /// the installation has completed.
        /// </summary>
        public bool RebootRequired
        {
            get { return this.rebootRequired; }
        }

        #endregion

        #region -- Public Methods --

		/// <summary>
		/// Install the given CAB files
		/// </summary>
		/// <param name="cabItems">The CAB file items to install</param>
        public void BeginInstallCabs(IEnumerable<ICabItem> cabItems)
        {
            if (cabItems == null)
            {
                // CAB items argument is required, blow up
                throw new ArgumentNullException();
            }

        	if (this.running)
            {
                // We don't want to allow install to be called when it
                // is already in the process of doing an installation.
                throw new InvalidOperationException("Install service is currently running");
            }

        	this.running = true;

			this.cabItems = cabItems;

			// Every item must be an Entities.CabItem, or the cast throws. Statuses go back to
			// Pending and progress to zero before any thread starts, so the install thread waits
			// on each item rather than acting on a status left from an earlier batch.
			foreach (Entities.CabItem cabItem in cabItems)
        	{
        		cabItem.Transferred = 0;
        		SetStatus(cabItem, CabStatus.Pending);
        	}

            // Copy and download run in parallel. The install thread relies only on item statuses
            // and never joins the other two.
            this.copyThread = new Thread(CopyThread);
            this.copyThread.Name = "Copy CAB Files Thread";
            this.copyThread.Start();

            this.downloadThread = new Thread(DownloadThread);
            this.downloadThread.Name = "Download CAB Files Thread";
            this.downloadThread.Start();

			this.installThread = new Thread(InstallThread);
			this.installThread.Name = "Install CAB Files Thread";
			this.installThread.Start();
		}

        #endregion

        #region -- Non-Public Methods --

        private void CopyThread()
        {
            foreach (Entities.CabItem cabItem in cabItems)
            {
                // Links starting with http in any case, https included, belong to DownloadThread;
                // everything else is copied here.
                if (!cabItem.ManifestItem.Link.StartsWith("http", StringComparison.OrdinalIgnoreCase))
                {
                    this.copyCabItem = cabItem;
                    SetStatus(cabItem, CabStatus.Copying);

                    string filename = Path.GetFileName(cabItem.ManifestItem.Link);
                    string cabLocalFile = Path.Combine(Paths.InstallFiles, filename);

                    // Ensures the install directory exists, then clears the read-only flag on any
                    // file already at the target path before it is written.
                    Dorvodor.IQ.CabSupport.Install.CreateInstallDirectory();
                    FileHelper.SetReadonlyFlag(cabLocalFile, false);

                    try
                    {
                        XCopy.Copy(
                            cabItem.ManifestItem.Link, cabLocalFile, true, false, ReportCopyProgress);

                        cabItem.LocalPath = cabLocalFile;
                        this.SetStatus(cabItem, CabStatus.CopyComplete);
                    }
                    catch (Win32Exception)
                    {
                        // Only a Win32Exception counts as a copy failure. The partial file is
                        // deleted and the item gets CopyFailed, which the install thread skips.
                        FileHelper.DeleteFile(cabLocalFile);
                        this.SetStatus(cabItem, CabStatus.CopyFailed);
                    }

                    // Cleared so that progress callbacks arriving after the copy are ignored.
                    this.copyCabItem = null;
                }
            }
        }

        private void DownloadThread()
        {
            foreach (Entities.CabItem cabItem in cabItems)
            {
                if (cabItem.ManifestItem.Link.StartsWith("http", StringComparison.OrdinalIgnoreCase))
                {
                    this.downloadCabItem = cabItem;
                    SetStatus(cabItem, CabStatus.Downloading);

                    string filename = Path.GetFileName(cabItem.ManifestItem.Link);
                    string cabLocalFile = Path.Combine(Paths.InstallFiles, filename);

                    Dorvodor.IQ.CabSupport.Install.CreateInstallDirectory();
                    FileHelper.SetReadonlyFlag(cabLocalFile, false);

                    var downloader = new WebDownloader(cabItem.ManifestItem.Link);
                    // Error is checked after construction and again after Download. Either error
                    // deletes the local file and records DownloadFailed together with that error.
                    if (downloader.Error == null)
                        downloader.Download(cabLocalFile, ReportDownloadProgress);

                    if (downloader.Error == null)
                    {
                        cabItem.LocalPath = cabLocalFile;
                        this.SetStatus(cabItem, CabStatus.DownloadComplete);
                    }
                    else
                    {
                        FileHelper.DeleteFile(cabLocalFile);
                        this.SetStatus(cabItem, CabStatus.DownloadFailed, downloader.Error);
                    }

                    this.downloadCabItem = null;
                }
            }
        }

		private void InstallThread()
		{
            foreach (Entities.CabItem cabItem in cabItems)
            {
				// Polls every 100 ms while the item is waiting or transferring, so items install
				// strictly in list order even if a later one finishes its transfer first.
				while (cabItem.Status == CabStatus.Pending
					|| cabItem.Status == CabStatus.Copying
					|| cabItem.Status == CabStatus.Downloading)
                {
                    Thread.Sleep(100);
                }

				// CopyFailed and DownloadFailed items fall through here and are not installed.
				if (cabItem.Status == CabStatus.CopyComplete
					|| cabItem.Status == CabStatus.DownloadComplete)
                {
                    SetStatus(cabItem, CabStatus.Installing);

                    Dorvodor.IQ.CabSupport.Install.Result result = Dorvodor.IQ.CabSupport.Install.ProcessCabFile(cabItem.LocalPath);

					if (result.Installed)
					{
                    	this.rebootRequired = true;

						// Example: AcceptedEula false or null becomes null and is saved, while
						// true is left as is. Non-software CABs never touch it.
						if (cabItem.ManifestItem.CabType == InstallHelper.CabType.Software &&
							(!this.settings.AcceptedEula.HasValue || !this.settings.AcceptedEula.Value))
						{
                            // Reset setting now that we reinstalled the software
                            this.settings.AcceptedEula = null;
                            this.settings.Save();
						}

						// Set the Vehicle Application now since we just installed it.  This information is usefull to the UI.
                    	cabItem.VehicleApplication = ActivationCodeManager.GetInstalledApplication(cabItem.ManifestItem.ApplicationId);
                    	SetStatus(cabItem, CabStatus.InstallComplete);
					}
					else
					{
                    	SetStatus(cabItem, CabStatus.InstallFailed, result.Error);
					}
				}
            }

			// Cleared before the event is raised, so an InstallComplete handler may start a new
			// batch.
			this.running = false;
			this.OnInstallComplete(EventArgs.Empty);
		}

        private void ReportCopyProgress(object sender, DownloadProgressChangedEventArgs e)
        {
            if (this.copyCabItem != null)
            {
                // Updates the size and transferred bytes of the current item and raises
                // StatusChanged without changing Status.
                this.copyCabItem.Length = e.TotalBytesToReceive;
                this.copyCabItem.Transferred = e.BytesReceived;
                this.OnStatusChanged(this.copyCabItem);
            }
        }

        private void ReportDownloadProgress(object sender, DownloadProgressChangedEventArgs e)
        {
            if (this.downloadCabItem != null)
            {
                this.downloadCabItem.Length = e.TotalBytesToReceive;
                this.downloadCabItem.Transferred = e.BytesReceived;
                this.OnStatusChanged(this.downloadCabItem);
            }
        }

        private void OnInstallComplete(EventArgs e)
        {
            if(InstallComplete != null)
                InstallComplete(this, e);
        }

        private void OnStatusChanged(Dorvodor.Prolink.Main.Entities.CabItem cabItem)
        {
            if (StatusChanged != null)
            {
                StatusChanged(this, new GenericEventArgs<ICabItem>(cabItem));
            }
        }

        private void SetStatus(Dorvodor.Prolink.Main.Entities.CabItem cabItem, CabStatus status)
        {
            SetStatus(cabItem, status, null);
        }

        private void SetStatus(Dorvodor.Prolink.Main.Entities.CabItem cabItem, CabStatus status, object error)
        {
            // Error is written before Status so handlers see a matching pair. The two-argument
            // overload clears Error to null.
            cabItem.Error = error;
            cabItem.Status = status;
            OnStatusChanged(cabItem);
        }

        #endregion
    }
}
