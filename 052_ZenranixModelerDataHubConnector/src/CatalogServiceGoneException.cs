/*
 * Exception for a catalog service that no longer exists, with a fixed message and an optional
 * wrapped cause.
 */
namespace Zenranix.Modeler.DataHubConnector
{
    using System;

    public class CatalogServiceGoneException : Exception
    {
        private const string MESSAGE = "The requested Data Hub Catalog service is no longer available.";

        public CatalogServiceGoneException() : base(MESSAGE)
        { }

        public CatalogServiceGoneException(Exception innerException) : base(MESSAGE, innerException)
        { }
    }
}
