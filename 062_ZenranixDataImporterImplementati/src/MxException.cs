/*
 * Exception type that writes its message to the Studio Pro log as soon as it is constructed. It
 * skips logging while StudioProServices has not yet set LogService.
 */
using System;
using Zenranix.DataImporter.Implementations.Constants;
using Zenranix.DataImporter.Implementations.Services;

namespace Zenranix.DataImporter.Implementations
{
    public class MxException : Exception
    {
        /// <summary>
        /// The parameterless form logs base.Message, the runtime's default exception text.
        /// </summary>
        public MxException()
        {
            if (StudioProServices.LogService != null)
            {
                StudioProServices.LogService.Error(base.Message, null);
            }
        }

        public MxException(string message) : base(message)
        {
            if (StudioProServices.LogService != null)
            {
                StudioProServices.LogService.Error(message, null);
            }
        }
    }
}
