using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Common
{
	/// <summary>
	/// Copies a named document into a target folder and returns the copy.
	/// </summary>
	public interface IDocumentDuplicator
	{
		INamedDocument DuplicateDocument(INamedDocument document, IFolder targetFolder, bool raiseEvents = true, IProgressInfo info = null);
	}
}
