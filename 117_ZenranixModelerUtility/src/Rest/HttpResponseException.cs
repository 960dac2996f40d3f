/*
 * Base exception for failed HTTP responses that keeps the returned status code with the message.
 * Its constructor is protected, so only subclasses create it.
 */
using System;
using System.Net;

namespace Zenranix.Modeler.Utility.Rest
{
    public class HttpResponseException : Exception
    {
        public HttpStatusCode HttpStatusCode { get; }

        protected HttpResponseException(string message, HttpStatusCode httpStatusCode)
            : base(message)
        {
            HttpStatusCode = httpStatusCode;
        }
    }
}
