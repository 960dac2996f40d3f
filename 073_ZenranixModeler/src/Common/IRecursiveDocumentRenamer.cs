/*
 * Contract for rewriting a renamed document's internal references that still use its old
 * identifier.
 */
namespace Zenranix.Modeler.Common
{
	public interface IRecursiveDocumentRenamer
	{
		void UpdateInternalDocumentUsages(INamedDocument document, Identifier oldIdentifier);
	}
}
