/*
 * Lets the user pick a published REST resource from a document tree of REST services, with each
 * service's resources added as child nodes. Picking a service or a folder instead creates a new
 * resource through the wizard.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Integration.DataContract;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using Node = Zenranix.Modeler.Utility.Trees.Node;

namespace Zenranix.Modeler.Integration.View
{
    public class RestResourceSelector
    {
        private readonly RestOperationWizard wizard;

        public RestResourceSelector(RestOperationWizard wizard)
        {
            this.wizard = wizard;
        }

        public SelectorResult<PublishedRestServiceResource> SelectRestResource(IHasContext context, string suggestedResourceName)
        {
            var treeList = Trees.GetDocumentNodes<PublishedRestService>(context, false);
            // Services are found anywhere in the tree, including nested folders, and each gets its
            // resources as children.
            foreach (var node in treeList.Collect<PublishedRestService>())
                node.AddRange(OpenCollectionNode(node));
            return CommonSelectors.Select<PublishedRestServiceResource>("Select REST Resource", treeList, null, false, null, ns => Create(ns, suggestedResourceName));
        }

        static List<Node> OpenCollectionNode(INode collectionNode)
        {
            var restService = (PublishedRestService)collectionNode.Object;
            var icon = Icons.RestResource;
            var etoIcon = EtoIcons.RestResource;
            // Each resource becomes a node labelled with its name and carrying the REST resource
            // icon in both icon kinds.
            return restService.Resources.Select(d =>new Node(d, d.Name, icon, false, true, null, false, etoIcon, null)).ToList();
        }

        PublishedRestServiceResource Create(IEnumerable<INode<object>> nodes, string suggestedResourceName)
        {
            // Only the last node of the picked path matters. A resource is returned as is, a
            // service or folder leads to the creation dialogs, and anything else shows an error
            // and yields null.
            switch (nodes.Last().Object)
            {
                case PublishedRestServiceResource resource:
                    return resource;
                case PublishedRestService restService:
                    return wizard.CreateResource(restService, suggestedResourceName);
                case IFolder folder:
                    return wizard.CreateResource(folder, suggestedResourceName);
                default:
                    Dialogs.Error("First select a REST resource, a REST service, a folder or a module.");
                    return null;
            }
        }
    }
}
