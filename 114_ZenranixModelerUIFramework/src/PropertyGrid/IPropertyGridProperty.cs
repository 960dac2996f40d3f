/*
 * Converts to a forms property info for a category, and flags default properties.
 */
using Zenranix.Modeler.UIFramework.PropertyGrid;

namespace Zenranix.Modeler.UIFramework.PropertyGrid
{
    public interface IPropertyGridProperty
    {
        IFormsPropertyInfo ToPropertyInfo(string categoryName);

        bool DefaultProperty { get; }
    }
}
