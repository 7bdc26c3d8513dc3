using System;

namespace Dorvodor.IQ.Urs
{
    /// <summary>
    /// Interface describing calls that can be made to Vehicle Summary Service. These calls are synchronous.
    /// </summary>
    public interface IVehicleSummaryServiceWrapper : IDisposable
    {
        #region Generic web service properties
        /// <summary>
        /// Timeout before the Vehicle Summary Service will pull the plug. In seconds.
        /// </summary>
        int Timeout { set; get; }

        /// <summary>
        /// Base of the URL for locating the Vehicle Summary Service. This usually starts with HTTP.
        /// </summary>
        string Url { set; get; }
        #endregion

        #region Generic web service methods
        /// <summary>
        /// Cancels a call that is still pending on this wrapper, including an upload started with
        /// BeginUploadHealthReport.
        /// </summary>
        void Abort();
        #endregion

        #region Specific web service methods

        // Non-blocking calls.

        /// <summary>
        /// Sends a health summary report to the server to be saved in the database.
        /// </summary>
        /// <param name="reportContent">A health summary report in XML format.</param>
        /// <param name="productId"></param>
        /// <param name="deviceDetail"></param>
        /// <param name="callback"> Function called when the method completes. </param>
        /// <param name="asyncState">User defined object for the asynchronous state of this call.</param>
        /// <returns> An <see cref="IAsyncResult"/> object that references this call and is used to poll or wait for the call to complete.</returns>
        IAsyncResult BeginUploadHealthReport(string reportContent, int productId,  string deviceDetail, AsyncCallback callback, object asyncState);

        // Helper methods to support the asynchronous models.

        /// <summary>
        /// Sends a health summary report to the server to be saved in the database.
        /// </summary>
        /// <param name="asyncResult">An <see cref="IAsyncResult"/> object that references this call; this returns the result of calling BeginUploadHealthReport(...)</param>
        DeviceResponseCode EndUploadHealthReport(IAsyncResult asyncResult);

        /// <summary>
        /// Sends a health summary report to the server to be saved in the database.
        /// </summary>
        /// <param name="reportContent">A health summary report in XML format.</param>
        /// <param name="productId"></param>
        /// <param name="deviceDetail"></param>
        VehicleSummaryResponseCode UploadHealthReport(string reportContent, int productId,  string deviceDetail);
        #endregion
    }
}
