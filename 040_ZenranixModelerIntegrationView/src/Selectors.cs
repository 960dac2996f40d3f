/*
 * Offers a selector over the entities in the given context, limited to persistable ones, with
 * current preselected and defaultLocation passed on as the starting location.
 */
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DataHub;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;

namespace Zenranix.Modeler.Integration.View
{
    public static class Selectors 
    {
        public static SelectorResult<IEntity> SelectPersistableEntity(IHasContext context, IModule defaultLocation, IEntity current = null)
        {
            var treeList = Trees.Entities(context, false, false, e => e.Persistable);
            return CommonSelectors.SelectDocumentObject("Persistable Entity", treeList, current, defaultLocation);
        }
    }
}
