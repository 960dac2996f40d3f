/*
 * Public exception for a catalog response that could not be processed, with a fixed message and an
 * optional inner cause.
 */
namespace Zenranix.Modeler.DataHubConnector
{
    using System;

    public class CatalogResponseException : Exception
    {
        private const string MESSAGE = "An error occurred while processing the response from the Data Hub Catalog.";

        public CatalogResponseException() : base(MESSAGE)
        { }

        public CatalogResponseException(Exception innerException) : base(MESSAGE, innerException)
        { }
    }
}
