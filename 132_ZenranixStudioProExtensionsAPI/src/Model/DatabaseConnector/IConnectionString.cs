/*
 * Connection input given as one whole connection string Value.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector
{
    public interface IConnectionString: IElement , IConnectionInput, IStructure
    {
        string Value { get; set; }
    }
}
