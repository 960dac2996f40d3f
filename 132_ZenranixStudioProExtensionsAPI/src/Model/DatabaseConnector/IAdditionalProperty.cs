/*
 * Key/value pair on a database connection; value types include IValueAsConstant and
 * IValueAsString.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector
{
    public interface IAdditionalProperty : IElement, IStructure
    {
        string Key { get; set; }
        IAdditionalPropertyValue Value { get; set; }
    }
}
