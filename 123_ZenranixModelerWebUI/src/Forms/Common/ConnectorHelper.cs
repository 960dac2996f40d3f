using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using Node = Zenranix.Modeler.Controls.Tree.Node;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.PageGeneration;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.Common
{
    public static class ConnectorHelper
    {
        /// <summary>
        /// Returns null rather than an empty list when the element has no context entity, so
        /// callers must null-check.
        /// </summary>
        public static List<Node> GetEntityConnectorNode([CanBeNull] IDocumentObject element)
        {
            // The member tree is filtered by the attributes a widget can be generated for, not the
            // entity's full member set.
            Node node = element?.GetContextEntity()?.GetMemberTree(null, AttributeWidgetGenerator.AllowedAttributesConfig);
            return node != null ? ListUtil.New(node) : null;
        }
    }
}
