/*
 * Connection input split into host, port and database name rather than one string.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector
{
    public interface IConnectionParts: IElement , IConnectionInput, IStructure
    {
        string Host { get; set; }
        int Port { get; set; }
        string DatabaseName { get; set; }
    }
}
