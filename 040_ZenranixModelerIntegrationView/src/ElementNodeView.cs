/*
 * Wraps an ElementNode for display in the checked element tree, turning node data into properties
 * for the tree's columns. ExposedName and ExposedItemName pass straight through to the node,
 * OriginalValue applies only to JSON nodes, and the external names, documentation and example
 * apply only to exposed-member nodes. For other nodes these read as null and ignore writes.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Integration.DataContract;
using Zenranix.Modeler.UIFramework;
using System;
using Zenranix.Common;


namespace Zenranix.Modeler.Integration.View
{
    public class ElementNodeView : CheckedNodeView<ElementNode, ElementNodeView>
    {
        /// <summary>
        /// Null when the node is not a JSON node, which makes OriginalValue null.
        /// </summary>
        JsonElementNode JsonNode
        {
            get { return Node as JsonElementNode; }
        }

        ExposedMemberNode ExposedMemberNode
        {
            get { return Node as ExposedMemberNode; }
        }

        [UsedImplicitly]
        public string OriginalValue
        {
            get { return JsonNode?.OriginalValue; }
        }

        [UsedImplicitly]
        public string ExposedName
        {
            get { return Node.ExposedName; }
            set { Node.ExposedName = value; }
        }

        [UsedImplicitly]
        public string ExposedItemName
        {
            get { return Node.ExposedItemName; }
            set { Node.ExposedItemName = value; }
        }

        [UsedImplicitly]
        public string ExternalName
        {
            get { return ExposedMemberNode?.ExternalName; }
            // Writes to a node that is not an exposed member are silently dropped, so edits in
            // this column have no effect there.
            set { if (ExposedMemberNode != null) ExposedMemberNode.ExternalName = value; }
        }

        [UsedImplicitly]
        public string DefaultExternalName
        {
            // Read-only; gives the name used when no external name is set.
            get { return ExposedMemberNode?.DefaultExternalName; }
        }

        [UsedImplicitly]
        public string ExternalItemName
        {
            get { return ExposedMemberNode?.ExternalItemName; }
            set { if (ExposedMemberNode != null) ExposedMemberNode.ExternalItemName = value; }
        }

        [UsedImplicitly]
        public string DefaultExternalItemName
        {
            get { return ExposedMemberNode?.DefaultExternalItemName; }
        }


        /// <summary>
        /// Occurrence, Nillable, Type and Namespace are read-only views of the underlying node.
        /// </summary>
        [UsedImplicitly]
        public string Occurrence
        {
            get { return Node.Occurrence; }
        }

        [UsedImplicitly]
        public bool Nillable
        {
            get { return Node.Nillable; }
        }

        [UsedImplicitly]
        public string Type
        {
            get { return Node.Type; }
        }

        [UsedImplicitly]
        public string Namespace
        {
            get { return Node.Namespace; }
        }

        [UsedImplicitly]
        public string Documentation
        {
            // Documentation and Example follow the same rule as ExternalName: null for other node
            // kinds, with writes ignored.
            get { return ExposedMemberNode?.Documentation; }
            set { if (ExposedMemberNode != null) ExposedMemberNode.Documentation = value; }
        }

        [UsedImplicitly]
        public string Example
        {
            get { return ExposedMemberNode?.Example; }
            set { if (ExposedMemberNode != null) ExposedMemberNode.Example = value; }
        }
    }
}
