using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects
{
	public static class ModuleUtil
	{
		/// <summary>
		/// Succeeds only for ModuleType.Source; any other type fails with the message.
		/// </summary>
		public static Result CheckEditable(this IModule module)
		{
			return Result.Conditional(module.Type == ModuleType.Source, Description.TypeAndName(module, false, true) + " is not editable.");
		}

		/// <summary>
		/// A document's module wins; null when unit is neither document nor folder.
		/// </summary>
		public static IModule GetModule(this IStorageUnit unit)
		{
			IDocument document = unit as IDocument;
			IFolder folder = unit as IFolder;
			return ((document != null) ? document.GetModule() : null) ?? ((folder != null) ? folder.GetModule() : null);
		}
	}
}
