using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Extensibility.Errors
{
    public interface IExtensionManagementErrorHandler
    {
        void HandleError(IExtensionError error);
        /// <summary>
        /// Issues are collected per lifecycle and acted on later by HandleLoadIssues.
        /// </summary>
        void TrackLoadIssue(ExtensionLifecycle extensionLifecycle, ExtensionLoadIssue issue);
        /// <summary>
        /// The issues' extensions are marked failed in the extension status of the app loading them (the open app when none is given).
        /// </summary>
        void HandleLoadIssues(ExtensionLifecycle extensionLifecycle, IProject project = null);
    }
}
