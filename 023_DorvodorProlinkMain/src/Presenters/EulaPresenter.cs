/*
 * Shows the end-user license agreement held on the device's hard disk, records whether the user
 * accepts or declines it, and can copy it to an attached storage card. The constructor wires every
 * view event once. Activation hooks the storage-card events, loads the text and refreshes whether
 * saving is possible; deactivation unhooks them again. Accept and Decline both persist the
 * settings before navigating back.
 */
using System;
using System.IO;

using OpenNETCF.IoC;
using OpenNETCF.IoC.UI;

using Dorvodor.Prolink.Common;
using Dorvodor.Prolink.Infrastructure.Services;
using Dorvodor.Prolink.Main.Views;

namespace Dorvodor.Prolink.Main.Presenters
{
    public class EulaPresenter
    {
        #region Constructors (1)

        /// <summary>
        /// Every view event is hooked here for the presenter's whole life; the storage-card events
        /// are hooked only while the view is active.
        /// </summary>
        public EulaPresenter(IEulaView eulaView)
        {
            View = eulaView;

            View.Activated += View_Activated;
            View.Deactivated += View_Deactivated;
            View.Disposed += View_Disposed;
            View.NavigateBack += View_NavigateBack;

            View.Accept += View_Accept;
            View.Decline += View_Decline;
            View.Save += View_Save;
        }

        #endregion Constructors

        #region Properties (4)

        IEulaView View { get; set; }

        /// <summary>
        /// Filled in by the OpenNETCF IoC container because of [ServiceDependency]; none of the
        /// three services is assigned anywhere in this class.
        /// </summary>
        [ServiceDependency]
        IMessageDialogService MessageDialogService { get; set; }

        [ServiceDependency]
        ISettings Settings { get; set; }

        [ServiceDependency]
        IStorageCardService StorageCardService { get; set; }

        #endregion Properties

        #region Methods (11)

        private void StorageCardService_StorageCardAttachedOrDetached(object sender, GenericEventArgs<string> e)
        {
            // The card event is routed through RootWorkItem.Invoke so that UpdateView sets the
            // view property on the RootWorkItem thread and not on the thread that raised the
            // event.
            RootWorkItem.Invoke
            (
                new Action
                (
                    () =>
                    {
                        UpdateView();
                    }
                )
            );
        }

        // Private Methods (10) 

        private void View_Activated(object sender, GenericEventArgs<ISmartPart> e)
        {
            // Subscribed on activation and removed in View_Deactivated. The pairing keeps a single
            // subscription, so UpdateView runs once per card event however often the view is
            // activated.
            StorageCardService.StorageCardAttached += StorageCardService_StorageCardAttachedOrDetached;
            StorageCardService.StorageCardDetached += StorageCardService_StorageCardAttachedOrDetached;

            // The EULA is reread on each activation, then saving is enabled or disabled from the
            // current card count.
            LoadEula();
            UpdateView();
        }

        private void View_Deactivated(object sender, GenericEventArgs<ISmartPart> e)
        {
            StorageCardService.StorageCardAttached -= StorageCardService_StorageCardAttachedOrDetached;
            StorageCardService.StorageCardDetached -= StorageCardService_StorageCardAttachedOrDetached;
        }

        private void View_Disposed(object sender, EventArgs e)
        {
            RootWorkItem.Items.Remove(this);
        }

        private void View_NavigateBack(object sender, System.EventArgs e)
        {
            ApplicationController.NavigateBack();
        }

        private void View_Accept(object sender, System.EventArgs e)
        {
            // Accepting also turns on report collection, and the settings are saved before leaving
            // the screen; Decline clears both flags the same way.
            Settings.AcceptedEula = true;
            Settings.CollectVehicleSummaryReports = true;
            Settings.Save();

            ApplicationController.NavigateBack();
        }

        private void View_Decline(object sender, System.EventArgs e)
        {
            Settings.AcceptedEula = false;
            Settings.CollectVehicleSummaryReports = false;
            Settings.Save();

            ApplicationController.NavigateBack();
        }

        private void View_Save(object sender, System.EventArgs e)
        {
            CopyEulaToFirstStorageCard();
        }

        private void CopyEulaToFirstStorageCard()
        {
            // The copy always goes to the first listed card. The indexing is outside the try, so
            // the error dialog covers only the copy and the success dialog.
            string sourceDirectory = StorageCardService.AttachedStorageCards[0];
            string destinationPath = Path.Combine(sourceDirectory, DestinationEulaName);

            try
            {
                // The third argument true lets an earlier copy with the same name on the card be
                // overwritten.
                File.Copy(EulaPath, destinationPath, true);
                MessageDialogService.ShowDialog(string.Format("The file '{0}' was copied to external storage.", DestinationEulaName),
                                                MessageDialogButtons.Ok);
            }
            catch (Exception ex)
            {
                MessageDialogService.ShowDialog("Error saving EULA to external storage.");
            }
        }

        private void LoadEula()
        {
            try
            {
                // Only a missing file becomes placeholder text; any other read error is not caught
                // here and reaches the caller.
                using (var textReader = new StreamReader(EulaPath))
                    View.EulaRtf = textReader.ReadToEnd();
            }
            catch (FileNotFoundException ex)
            {
                View.EulaRtf = "File not found";
            }
        }

        private void UpdateView()
        {
            // True with one or more cards attached, false with none.
            View.ExternalStorageAttached = (StorageCardService.AttachedStorageCards.Count > 0);
        }

        #endregion Methods

        #region Fields (2)

        /// <summary>
        /// Fixed source path on the device. DestinationEulaName is only a file name, joined to the
        /// card's root directory in CopyEulaToFirstStorageCard.
        /// </summary>
        const string EulaPath = @"\hard disk\dorvodor\xvds\eula.rtf";
        const string DestinationEulaName = "Pro-Link Ultra EULA.rtf";

        #endregion Fields
    }
}
