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
		/// <summary>
		/// Usages that involve neither this module nor the system module count as external.
		/// </summary>
		public static IEnumerable<Usage> FindExternalUsages(this IModule module)
		{
			Usages usages = Usages.Collect(module);
			ModuleIdentifier myIdentifier = module.Identifier;
			ModuleIdentifier systemIdentifier = module.GetProject().GetSystemModule().Identifier;
			return usages.GetAllUsages().Where(r => !r.Identifiers.Contains(myIdentifier) && !r.Identifiers.Contains(systemIdentifier));
		}

		public static IModule GetModule(this IStorageUnit unit)
		{
			IDocument document = unit as IDocument;
			IFolder folder = unit as IFolder;
			return ((document != null) ? document.GetModule() : null) ?? ((folder != null) ? folder.GetModule() : null);
		}

		/// <summary>
		/// Whether unit lies in container: it is the container itself or one of the storage
		/// containers above it is. The walk ends at the app, which is its own storage container.
		/// </summary>
		public static bool ContainsUnit(this IStorageUnit container, IStorageUnit unit)
		{
			for (var current = unit; current != null; current = current.StorageContainer == current ? null : current.StorageContainer)
			{
				if (current == container) return true;
			}
			return false;
		}

		public static bool ShouldExportAsProtectedModule(this IModule module)
		{
			// Case-sensitive prefix test; the marker must open the domain model documentation
			// exactly.
			return module.DomainModel.Documentation.StartsWith("[PROTECTED]");
		}
	}
}
