namespace Zenranix.Modeler.Extensibility.Errors
{
    public interface IExtensionManagementErrorHandler
    {
        void HandleError(IExtensionError error);
        /// <summary>
        /// Issues are collected per lifecycle and acted on later by HandleLoadIssues.
        /// </summary>
        void TrackLoadIssue(ExtensionLifecycle extensionLifecycle, ExtensionLoadIssue issue);
        void HandleLoadIssues(ExtensionLifecycle extensionLifecycle);
    }
}
