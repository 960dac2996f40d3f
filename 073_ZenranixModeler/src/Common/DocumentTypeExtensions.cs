using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Common
{
	public static class DocumentTypeExtensions
	{
		public static string GetUniqueName(this INamedDocumentType documentType, IFolder container, string suggestedName = null, string namePrefix = null)
		{
			namePrefix ??= NameUtil.ReplaceInvalidChars(documentType.Name.OriginalValue);
			// A null or empty suggested name falls back to the prefix, which is the type's name made valid
			// only when namePrefix is null. The module then makes the name unique.
			suggestedName = string.IsNullOrEmpty(suggestedName) ? namePrefix : suggestedName;
			return container.GetModule().GetUniqueDocumentName(documentType, suggestedName);
		}
	}
}
