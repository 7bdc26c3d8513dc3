/*
 * Adds a Data payload to a gateway result. Every constructor goes through the base exception
 * constructor, so Response stays null and Success depends only on Exception.
 */
using System;


namespace Dorvodor.Prolink.Infrastructure.Entities
{
    public class SecureGatewayResult<T> : SecureGatewayResult
    {
        public SecureGatewayResult(T data) : this(data, null, null)
        {
        }

        public SecureGatewayResult(T data, string description) : this(data, description, null)
        {
        }

        public SecureGatewayResult(T data, string description, Exception exception) : base(exception, description)
        {
            Data = data;
        }

        public T Data { get; set; }
    }
}
