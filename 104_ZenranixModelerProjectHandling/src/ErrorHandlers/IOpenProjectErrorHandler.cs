/*
 * Handles exceptions from loading or version-checking a project file, returning whether the error
 * was handled and reporting through tryAgain whether to retry.
 */
using System;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.ProjectHandling.ErrorHandlers
{
    public interface IOpenProjectErrorHandler
    {
        bool TryProcessLoadProjectErrors(Exception exception, string projectFilePath, out bool tryAgain);
        bool TryProcessCheckProjectVersionErrors(Exception exception, string projectFilePath, out bool tryAgain);
    }
}
