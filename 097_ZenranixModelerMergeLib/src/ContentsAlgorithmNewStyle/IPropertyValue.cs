/*
 * Property value that decides equality with another value itself.
 */
namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle
{
    public interface IPropertyValue
    {
        bool IsEqual(IPropertyValue propertyValue);
    }
}
