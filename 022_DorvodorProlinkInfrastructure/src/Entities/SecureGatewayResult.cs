/*
 * Wraps the outcome of a secure gateway call and turns it into a success flag and a display
 * message. The outcome is either a response with ISS status details or an exception. Response
 * constructors store the response and ISS fields, and the shorter ones fill in
 * IssHttpStatusCode.OK and null texts. Exception constructors leave Response null and the ISS
 * fields at their defaults.
 */
using System;
using System.Net;
using MIMELOR.Authorization;

namespace Dorvodor.Prolink.Infrastructure.Entities
{
    public class SecureGatewayResult
    {
        public SecureGatewayResult(M1Response response) : this(response, null, IssHttpStatusCode.OK, null, null, null)
        {
        }

        public SecureGatewayResult(M1Response response, string description) : this(response, description, IssHttpStatusCode.OK, null, null, null)
        {
        }

        public SecureGatewayResult(M1Response response, string description, IssHttpStatusCode issStatusCode, string issErrorCode, string issErrorDescription, string issMessage)
        {
            Response = response;
            Description = description;
            IssStatusCode = issStatusCode;
            IssErrorCode = issErrorCode;
            IssErrorDescription = issErrorDescription;
            IssMessage = issMessage;
        }

        public SecureGatewayResult(Exception exception)
        {
            Exception = exception;
        }

        public SecureGatewayResult(Exception exception, string description)
        {
            Exception = exception;
            Description = description;
        }

        public string Description { get; set; }
        public Exception Exception { get; set; }
        public IM1Response Response { get; private set; }
        public IssHttpStatusCode IssStatusCode { get; private set; }
        public string IssErrorCode { get; private set; }
        public string IssErrorDescription { get; private set; }
        public string IssMessage { get; private set; }

        /// <summary>
        /// Any Exception means failure. With no Response the result counts as success whatever the
        /// ISS fields hold. With a Response, success needs no response exception, HTTP OK and ISS
        /// OK. Setting Exception later flips this to false.
        /// </summary>
        public bool Success
        {
            get
            {
                if (Exception != null)
                {
                    return false;
                }
                return Response == null || (Response.Exception == null && Response.StatusCode == HttpStatusCode.OK && IssStatusCode == IssHttpStatusCode.OK);
            }
        }
        
        /// <summary>
        /// Checks in order: response error data with a message, then a response exception, then a
        /// non-OK HTTP status, then ISS status. Error data with status 403 gives "Reference Code:
        /// 403", a new line, then "Error - Message". A 404 with no error data gives "NotFound - "
        /// plus the status description.
        /// </summary>
        public string GetErrorMessage()
        {
            if (Response != null)
            {
                if (Response.ErrorData != null && Response.ErrorData.Message != null)
                {
                    return string.Format("Reference Code: {0}{1}{2} - {3}", (int)Response.ErrorData.HttpStatusCode, Environment.NewLine, Response.ErrorData.Error, Response.ErrorData.Message);
                }
                else if (Response.Exception != null)
                {
                    return Response.Exception.Message;
                }
                else if (Response.StatusCode != HttpStatusCode.OK)
                {
                    return string.Format("{0} - {1}", Response.StatusCode, Response.StatusDescription);
                }
                else if (IssStatusCode != IssHttpStatusCode.OK)
                {
                    if (!string.IsNullOrEmpty(IssMessage))
                    {
                        return IssMessage;
                    }
                    if (!string.IsNullOrEmpty(IssErrorDescription))
                    {
                        return string.Format("{0} - {1}", IssErrorCode, IssErrorDescription);
                    }
                }
            }
            else if (Exception != null)
            {
                return Exception.Message;
            }
            // Null comes back when nothing matched, including an ISS failure with empty message
            // and description. The outer Exception is read only when Response is null.
            return null;
        }
    }
}
