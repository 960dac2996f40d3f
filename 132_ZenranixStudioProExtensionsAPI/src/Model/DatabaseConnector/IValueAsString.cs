/*
 * Additional property value held directly as a literal string.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector
{
    public interface IValueAsString: IAdditionalPropertyValue
    {
        string Value { get; set; }
    }
}
