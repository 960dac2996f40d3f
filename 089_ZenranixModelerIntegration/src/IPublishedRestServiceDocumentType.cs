/*
 * Document type that gives a unique name in a folder, optionally from a suggested name.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Integration
{
	public interface IPublishedRestServiceDocumentType : INamedDocumentType
	{
		string GetUniqueName(IFolder folder, string suggestedName = null);
	}
}
