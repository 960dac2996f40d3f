namespace Zenranix.Modeler.WindowsShell
{
    /// <summary>
    /// Representing info of a cloud app: enough to show in the startpage's 'My recent cloud apps' list.
    /// </summary>
    public interface IAppInfo
    {
        /// <summary>
        /// Gets the name of the app.
        /// </summary>
        string AppName { get; }

        /// <summary>
        /// Gets the licensee name of the app.
        /// </summary>
        string LicenseeName { get; }

        /// <summary>
        /// Gets the primary key of the app.
        /// </summary>
        string ID { get; }
    }
}
