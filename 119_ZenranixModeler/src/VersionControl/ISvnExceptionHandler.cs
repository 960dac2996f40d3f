/*
 * Handles, logs or converts exceptions for SVN and for version control in general. Each of the two
 * exception types has a handle method, a log method and a conversion to VersionControlError.
 */
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using SharpSvn;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl
{
    public interface ISvnExceptionHandler
    {
        void HandleSvnException(SvnException exception, string errorMessage);
        /// <summary>
        /// The error message is optional here and defaults to null.
        /// </summary>
        void HandleVersionControlException(VersionControlException exception, string errorMessage = null);
        void LogSvnException(SvnException exception, string errorMessage);
        void LogVersionControlException(VersionControlException exception);

        /// <summary>
        /// Unlike the handle and log methods, the conversions return the error as a
        /// VersionControlError.
        /// </summary>
        VersionControlError ConvertToVersionControlError(SvnException exception, string errorMessage);
        VersionControlError ConvertToVersionControlError(VersionControlException exception);
    }
}
