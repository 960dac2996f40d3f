/*
 * Internal exception for a catalog response that fails validation, keeping the individual
 * validation messages.
 */
namespace Zenranix.Modeler.DataHubConnector
{
    using System;
    using System.Collections.Generic;

    internal class CatalogInvalidResponseException : Exception
    {
        private readonly IEnumerable<string> validationErrorMessages;
        private const string MESSAGE = "An error occurred while processing the response from the Data Hub Catalog.";

        public CatalogInvalidResponseException(IEnumerable<string> validationErrorMessages): base(MESSAGE)
        {
            this.validationErrorMessages = validationErrorMessages;
        }

        /// <summary>
        /// Shows only the validation messages, one per line, instead of the usual type, message and
        /// stack trace; an empty sequence gives an empty string.
        /// </summary>
        public override string ToString()
        {
            return string.Join(Environment.NewLine, validationErrorMessages);
        }
    }
}
