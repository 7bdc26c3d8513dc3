using System;
using System.Net;
using Dorvodor.IQ.Platform.InstallHelper;
using Dorvodor.Prolink.Infrastructure.Entities;
using MIMELOR.Authorization;
using Xunit;

namespace Dorvodor.Tests.Infrastructure
{
    public class InfrastructureTests
    {
        [Fact]
        public void ManifestItemVersionLeavesOutNegativePartsAndNamesTheFileType()
        {
            var item = new ManifestItem { Major = 3, Minor = 1, Build = 4, Revision = 1, CabType = CabType.OS };
            Assert.Equal(new Version(3, 1, 4, 1), item.Version);
            // Negative parts are dropped from the end. Revision -1 gives 3.1.4.
            item.Revision = -1;
            Assert.Equal(new Version(3, 1, 4), item.Version);
            item.Build = -1;
            item.Minor = -1;
            // With Minor and Build both -1 the result is 3.0: Minor becomes 0 because a Version
            // needs at least two parts.
            Assert.Equal(new Version(3, 0), item.Version);

            Assert.Equal("OS", item.GetFileType());
            item.CabType = CabType.Application;
            Assert.Equal("AP", item.GetFileType());
            item.CabType = CabType.IQInstall;
            // Only OS and Application have file type codes. IQInstall gives null.
            Assert.Null(item.GetFileType());
        }

        [Fact]
        public void SecureGatewayResultSucceedsOnlyWithoutExceptionAndWithOkStatuses()
        {
            var ok = new M1Response { StatusCode = HttpStatusCode.OK };
            Assert.True(new SecureGatewayResult(ok).Success);
            Assert.True(new SecureGatewayResult<string>("data").Success);
            // An exception means failure even when data is present.
            Assert.False(new SecureGatewayResult<string>("data", null, new WebException("down")).Success);
            // An ISS error status means failure even though the HTTP status is OK.
            Assert.False(new SecureGatewayResult(ok, null, IssHttpStatusCode.AccessDenied, "E1", "denied", null).Success);
            Assert.False(new SecureGatewayResult(new M1Response { StatusCode = HttpStatusCode.BadGateway }).Success);
        }

        [Fact]
        public void SecureGatewayResultErrorMessageFollowsItsPriorityOrder()
        {
            var response = new M1Response
            {
                StatusCode = HttpStatusCode.Forbidden,
                StatusDescription = "Forbidden",
                ErrorData = new M1ErrorResponseData { HttpStatusCode = HttpStatusCode.Forbidden, Error = "E", Message = "M" }
            };
            // Error data comes first: the numeric status (403 for Forbidden) on one line, then
            // "Error - Message".
            Assert.Equal("Reference Code: 403" + Environment.NewLine + "E - M", new SecureGatewayResult(response).GetErrorMessage());
            response.ErrorData = null;
            // Without error data the message falls back to the status texts.
            Assert.Equal("Forbidden - Forbidden", new SecureGatewayResult(response).GetErrorMessage());

            var ok = new M1Response { StatusCode = HttpStatusCode.OK };
            // A non-empty message wins. An empty one gives "code - description".
            Assert.Equal("msg", new SecureGatewayResult(ok, null, IssHttpStatusCode.OemError, "E9", "oem", "msg").GetErrorMessage());
            Assert.Equal("E9 - oem", new SecureGatewayResult(ok, null, IssHttpStatusCode.OemError, "E9", "oem", "").GetErrorMessage());
            // A plain OK with nothing else has no error message at all.
            Assert.Null(new SecureGatewayResult(ok).GetErrorMessage());
            // For an exception, the exception's own message is returned.
            Assert.Equal("down", new SecureGatewayResult(new Exception("down")).GetErrorMessage());
        }
    }
}
