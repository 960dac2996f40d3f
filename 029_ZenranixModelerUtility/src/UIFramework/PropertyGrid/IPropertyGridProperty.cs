/*
 * Turns a property-grid property into a property description under a named category, and marks a
 * default property.
 */
using Zenranix.Modeler.Utility.Forms;

namespace Zenranix.Modeler.Utility.UIFramework.PropertyGrid
{
    public interface IPropertyGridProperty
    {
        IFormsPropertyInfo ToPropertyInfo(string categoryName);
        bool DefaultProperty { get; }
    }
}
