namespace Zenranix.Modeler.CloudConnector
{
    /// <summary>
    /// An app as the cloud service describes it; the facades build it from the service's reply.
    /// </summary>
    public class App : IApp
    {
        public App(string name, string url, AppType appType, string licenseeName)
        {
            Name = name;
            Url = url;
            AppType = appType;
            LicenseeName = licenseeName;
        }

        public string Name { get; }
        public string Url { get; }
        public AppType AppType { get; }
        public string LicenseeName { get; }
    }
}
