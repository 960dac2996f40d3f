/*
 * Extends a property description with the property-grid property that backs it.
 */
using Zenranix.Modeler.Utility.Property;
using Zenranix.Modeler.Utility.UIFramework.PropertyGrid;

namespace Zenranix.Modeler.Utility.Forms
{
	public interface IFormsPropertyInfo : IPropertyInfo
	{
        IPropertyGridProperty FormsProperty { get; }
	}
}
