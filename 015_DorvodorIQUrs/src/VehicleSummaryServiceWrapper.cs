namespace Dorvodor.IQ.Urs
{
    using System;

    using Dorvodor.IQ.Urs.VehicleSummaryService;

    /// <summary>
    /// Wrapper around auto-generated proxy for the VehicleSummaryService web service.
    /// </summary>
    public class VehicleSummaryServiceWrapper : IVehicleSummaryServiceWrapper, IDisposable
    {
        #region Constants and Fields

        /// <summary>
        /// The access key.
        /// </summary>
        private const string AccessKey = "YOUR-ACCESS-KEY";

        /// <summary>
        /// The vehicle summary service.
        /// </summary>
        private VehicleSummary vehicleSummaryService;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="VehicleSummaryServiceWrapper"/> class.
        /// </summary>
        public VehicleSummaryServiceWrapper()
        {
            // Every member below dereferences this proxy, so none of them may be called after
            // Dispose has set it to null.
            this.vehicleSummaryService = new VehicleSummary();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the Timeout.
        /// </summary>
        public int Timeout
        {
            get
            {
                // The value goes straight to the proxy. For a System.Web.Services client proxy
                // this is in milliseconds, and -1 means no timeout.
                return this.vehicleSummaryService.Timeout;
            }

            set
            {
                this.vehicleSummaryService.Timeout = value;
            }
        }

        /// <summary>
        ///   Gets or sets the base URL.
        /// </summary>
        public string Url
        {
            get
            {
                return this.vehicleSummaryService.Url;
            }

            set
            {
                // Takes effect for calls started after it is set. A call already in progress keeps
                // the address it began with.
                this.vehicleSummaryService.Url = value;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Aborts this instance.
        /// </summary>
        public void Abort()
        {
            // An aborted synchronous upload comes back from UploadHealthReport as ConnectFailure,
            // because that method catches every exception. An aborted asynchronous upload instead
            // throws from EndUploadHealthReport.
            this.vehicleSummaryService.Abort();
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting
        ///   unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        ///   Starts uploading health report contents to NERTA.
        /// </summary>
        /// <param name="reportContent">
        ///   Contents of the report file, i.e. the data bytes.
        /// </param>
        /// <param name="productId">
        ///   The ID, example integer 4, for the product.
        /// </param>
        /// <param name="deviceDetail">
        ///   Type of device: miPad, miNAS or miRail.  Must match exactly the names as shown in the device product hierarchy in NERTA.
        /// </param>
        /// <param name="callback">
        ///   AsyncCallback that will be invoked when asynchronous upload operation completes.
        /// </param>
        /// <param name="asyncState">
        ///   User state object that allows code to pass an object to the callback.
        /// </param>
        /// <returns>
        /// An <see cref="IAsyncResult"/> representing the asynchronous upload operation.
        /// </returns>
        public IAsyncResult BeginUploadHealthReport(string reportContent, int productId, string deviceDetail, AsyncCallback callback, object asyncState)
        {
            // ProductIdSpecified must be true. XmlSerializer omits a value-type member whose
            // matching Specified flag is false, so without it ProductId would not be sent at all.
            SO_HealthReport healthReport = new SO_HealthReport
                                               {
                                                   AccessKey = AccessKey,
                                                   DeviceDetail = deviceDetail,
                                                   ProductId = productId,
                                                   ProductIdSpecified = true,
                                                   Report = reportContent,
                                               };

            // Neither this method nor EndUploadHealthReport catches exceptions. A failed
            // asynchronous call reaches the caller as an exception, not as a ConnectFailure code.
            return this.vehicleSummaryService.BeginHealthReportUpload(healthReport, callback, asyncState);
        }

        /// <summary>
        ///   Completes an asynchronous upload operation.
        /// </summary>
        /// <param name="asyncResult">
        ///   Represents the state of the asynchronous upload.
        /// </param>
        /// <returns>
        /// Response code.
        /// </returns>
        public DeviceResponseCode EndUploadHealthReport(IAsyncResult asyncResult)
        {
            int retCode;
            bool certWarning;

            // Any error raised by the call, including a timeout or an Abort, is thrown from here.
            this.vehicleSummaryService.EndHealthReportUpload(asyncResult, out retCode, out certWarning);

            // A cast to an enum does not validate the value. A code the enum does not name passes
            // through as a bare number.
            return (DeviceResponseCode)retCode;
        }

        /// <summary>
        ///   Uploads health report contents to NERTA.
        /// </summary>
        /// <param name="reportContent">
        ///   Contents of the report file, i.e. the data bytes.
        /// </param>
        /// <param name="productId">
        ///   The ID, example integer 4, for the product.
        /// </param>
        /// <param name="deviceDetail">
        ///   Type of device: miPad, miNAS or miRail.  Must match exactly the names as shown in the device product hierarchy in NERTA.
        /// </param>
        /// <returns>
        /// Response code.
        /// </returns>
        public VehicleSummaryResponseCode UploadHealthReport(string reportContent, int productId, string deviceDetail)
        {
            int retCode;
            bool certWarning;
            // Built the same way as in BeginUploadHealthReport. ProductIdSpecified is needed here
            // for the same reason.
            SO_HealthReport healthReport = new SO_HealthReport
                                               {
                                                   AccessKey = AccessKey,
                                                   DeviceDetail = deviceDetail,
                                                   ProductId = productId,
                                                   ProductIdSpecified = true,
                                                   Report = reportContent,
                                               };

            try
            {
                this.vehicleSummaryService.HealthReportUpload(healthReport, out retCode, out certWarning);

                // The cast is unchecked here too. An unnamed server code comes back as a bare
                // number.
                return (VehicleSummaryResponseCode)retCode;
            }
            catch (Exception)
            {
                // Timeouts, aborts, bad URLs and server faults all become this one code, so the
                // caller cannot tell them apart.
                return VehicleSummaryResponseCode.ConnectFailure;
            }
        }

        #endregion

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        /// <param name="isDisposing">
        /// The is disposing.
        /// </param>
        private void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                // Together with nulling the field below, this check makes a second Dispose call do
                // nothing.
                if (this.vehicleSummaryService != null)
                {
                    this.vehicleSummaryService.Dispose();
                    this.vehicleSummaryService = null;
                }
            }
        }
    }
}
