using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.WebUI.Menus
{
	/// <summary>
	/// Identifier for Menu documents
	/// </summary>
	public class MenuDocumentIdentifier : NamedDocumentIdentifier<MenuDocumentIdentifier, MenuDocument>
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="moduleId">Module ID</param>
		/// <param name="name">Name</param>
		public MenuDocumentIdentifier(ModuleIdentifier moduleId, string name) : base(moduleId, name)
		{
		}
	}
}
