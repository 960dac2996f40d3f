/*
 * Contract for importing a shared document from a URL into a target folder.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Sharing.Import
{
	internal interface ISharedDocumentImporter
	{
		INamedDocument Import(string url, IFolder target);
	}
}
