/*
 * Exception for failed contact with the Data Hub Catalog, using a fixed message that may wrap an
 * inner exception.
 */
namespace Zenranix.Modeler.DataHubConnector
{
    using System;
    using System.Net;

    public class CatalogConnectionException : Exception
    {
        private const string MESSAGE = "An error occurred while contacting the Data Hub Catalog.";

        public CatalogConnectionException(): base(MESSAGE)
        {}

        public CatalogConnectionException(Exception innerException): base(MESSAGE, innerException)
        {}

        /// <summary>
        /// The status is cast to int so the message shows the numeric code, for example 503,
        /// followed by the description.
        /// </summary>
        public CatalogConnectionException(HttpStatusCode httpStatusCode, string httpStatusDescription):
            base($"{MESSAGE} The service returned status: {(int)httpStatusCode} {httpStatusDescription}.")
        {}
    }
}
