/*
 * Identifies a menu document by its module and name; all of its behavior comes from the generic
 * named-document identifier base.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.WebUI.Menus
{
    public class MenuIdentifier : NamedDocumentIdentifier<MenuIdentifier, MenuDocument>
    {
        public MenuIdentifier(ModuleIdentifier moduleId, string name)
            : base(moduleId, name)
        {
        }
    }
}
