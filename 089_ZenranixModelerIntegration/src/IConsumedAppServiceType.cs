/*
 * Asks the user for a consumed app service name, which may be none, or derives a unique name in a
 * folder.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Integration
{
	public interface IConsumedAppServiceType : INamedDocumentTypeView
	{
		Option<string> AskUserForName(IFolder container, string suggestedName);

		string GetUniqueName(IFolder folder, string suggestedName = null);
	}
}
