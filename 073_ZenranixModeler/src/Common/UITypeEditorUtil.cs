/*
 * Finds the document object behind a property-grid type descriptor context. When the instance is a
 * PropertiesDescriptor, its properties object is tried first as document-object properties, then
 * as a form spec whose undo manager provider is returned. Failing that, the context instance
 * itself is cast to the requested type.
 */
using System.ComponentModel;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.PropertyGrid;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common
{
	public static class UITypeEditorUtil
	{
		public static TObj ExtractDocumentObject<TObj>(this ITypeDescriptorContext context) where TObj : class
		{
			TObj result = GetDocumentObjectFromPropertiesDescriptor<TObj>(context);
			
			// This cast throws if the instance is not a TObj.
			if(result == null)
				result = (TObj)context.Instance;

			return result;
		}

		private static TObj GetDocumentObjectFromPropertiesDescriptor<TObj>(ITypeDescriptorContext context) where TObj : class
		{
			var po = (context.Instance as PropertiesDescriptor).Apply(pd => pd.PropertiesObject);
			return po.Apply(x =>
			{
				var propertiesObject = x;
				return GetDocumentObjectFromDocumentObjectPropertiesDocument<TObj>(propertiesObject)
				       ?? GetDocumentObjectFromFormSpec<TObj>(propertiesObject);
			});
		}

		private static TObj GetDocumentObjectFromDocumentObjectPropertiesDocument<TObj>(IPropertiesObject propertiesObject) where TObj : class
		{
			var dop = propertiesObject as IDocumentObjectProperties;
			// Casting through object lets this compile for any TObj; a mismatch only fails at run
			// time.
			return dop.Apply(d => (TObj)(object)d.GetDocumentObject());
		}

		private static TObj GetDocumentObjectFromFormSpec<TObj>(IPropertiesObject propertiesObject) where TObj : class
		{
			var pofs = propertiesObject as PropertiesObjectFromFormSpec;
			return pofs.Apply(p => (TObj)(object)p.UndoManagerProvider);
		}
	}
}
