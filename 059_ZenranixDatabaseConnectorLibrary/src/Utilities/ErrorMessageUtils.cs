using System;
using Zenranix.DatabaseConnector.Library.Properties;

namespace Zenranix.DatabaseConnector.Library.Utilities
{
    public static class ErrorMessageUtils
    {
        /// <summary>
        /// In this method, we read the error message and check for value code
        /// if we have value code like:
        /// ORA-xxxxx : message here
        /// The text before the first colon is looked up in the error message resources;
        /// when no resource is found the original message is returned.
        /// </summary>
        ///
        public static string ReadResourcesErrorMessage(string message)
        {
            var exceptionCode = FindErrorMessageKey(message);
            // A message with no colon becomes its own lookup key.
            var readValueFromResources = ErrorMessages.ResourceManager.GetString(exceptionCode);
            if (String.IsNullOrEmpty(readValueFromResources))
            {
                readValueFromResources = message;
            }

            return readValueFromResources;
        }

        private static string FindErrorMessageKey(string message)
        {
            // The key is the text before the first colon, for example "ORA-12154" from "ORA-12154:
            // message"; null gives an empty key.
            return message?.Split(':')[0] ?? string.Empty;
        }
    }
}
