/*
 * Extension methods for a property grid's ITypeDescriptorContext. They reach back to the form
 * spec, the undo provider and the property spec behind the edited property.
 */
using System.ComponentModel;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.Utility.Property;
using Zenranix.Modeler.Utility.UIFramework.Forms;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Utility.UIFramework.PropertyGrid
{
	public static class EditorUtil
	{
		public static IUndoManagerProvider GetUndoManagerProvider(this ITypeDescriptorContext context)
		{
			// The cast throws InvalidCastException when the context's properties object is not a
			// PropertiesObjectFromFormSpec.
			var propertiesObject = (PropertiesObjectFromFormSpec)context.GetPropertiesObject();
			return propertiesObject.UndoManagerProvider;
		}

		public static IFormSpec GetFormSpec(this ITypeDescriptorContext context)
		{
			var propertiesObject = (PropertiesObjectFromFormSpec)context.GetPropertiesObject();
			return propertiesObject.FormSpec;
		}

		public static IPropertyGridProperty GetPropertySpec(this ITypeDescriptorContext context)
		{
			// The same applies here: the property info must implement IFormsPropertyInfo or the
			// cast throws.
			var info = (IFormsPropertyInfo)context.GetPropertyInfo();
			return info.FormsProperty;
		}
	}
}
