/*
 * Read-only description of an app: its name, URL, AppType and licensee name.
 */
namespace Zenranix.Modeler.CloudConnector
{
    using Zenranix.Common;

    public interface IApp
    {
        string Name { get; }
        string Url { get; }

        AppType AppType { get; }

        [CanBeNull]
        string LicenseeName { get; }
    }
}
