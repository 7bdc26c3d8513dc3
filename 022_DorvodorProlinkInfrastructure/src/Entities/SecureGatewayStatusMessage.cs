/*
 * Message with an optional title for gateway status display. Both setters are private, and the
 * one-argument constructor leaves Title null.
 */
using System;

namespace Dorvodor.Prolink.Infrastructure.Entities
{
    public class SecureGatewayStatusMessage
    {
        public SecureGatewayStatusMessage(String message)
        {
            this.Message = message;
        }

        public SecureGatewayStatusMessage(String message, String title)
        {
            this.Message = message;
            this.Title = title;
        }

        public String Title { get; private set;}
        public String Message { get; private set; }
    }
}
