/*
 * Exception for build-extension failures that writes its message to the error log as it is
 * created.
 */
using System;
using static Zenranix.DataImporter.Implementations.Services.StudioProServices;

namespace Zenranix.DataImporter.ZenranixBuildExtension.Exceptions
{
    public class DataImporterBuildException : Exception
    {
        /// <summary>
        /// Data importer build exception's constructor
        /// </summary>
        /// <param name="message"></param>
        public DataImporterBuildException(string message) : base(message)
        {
            // Logging runs at construction, so messages are logged even if never thrown.
            LogService.Error(message);
        }
    }
}
