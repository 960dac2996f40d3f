namespace Zenranix.Modeler.VersionControl
{
    /// <summary>
    /// Pushing is an operation that attempts to copy local changes to the remote
    /// repository. There are different ways of doing that, i.e. dialog or silent push.
    /// </summary>
    public enum PushKind
    {
        /// <summary>
        /// Indicates an unsupported kind of push, i.e a push kind appearing on older revisions
        /// which is no longer supported.
        /// </summary>
        Unsupported = -1,

        /// <summary>
        /// Indicates that there are no push kinds required.
        /// </summary>
        None,

        /// <summary>
        /// Indicates an automatic push, i.e. push silently in the background possibly with a prompt
        /// for the login credentials.
        /// </summary>
        Auto,

        /// <summary>
        /// Indicates a manual push, i.e. there is a dialog box shown on which the user can enter the
        /// login credentials and possibly also change the remote repository URI.
        /// </summary>
        Manual,

        /// <summary>
        /// Indicates a silent push which publishes changes without any kind of user interation, i.e.
        /// without any prompt even for the login credentials. If login credentials are required and
        /// not available to the system then the push simply fails. 
        /// </summary>
        Silent,
    }
}
