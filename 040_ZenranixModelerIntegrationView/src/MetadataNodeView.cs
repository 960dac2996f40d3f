/*
 * Exposes a metadata node's local and remote names, types and association names as read-only
 * properties for binding. It also adds an icon that sums up the node's error or warning state.
 */
using System.Drawing;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration.View
{
    public class MetadataNodeView : CheckedNodeView<MetadataNode, MetadataNodeView>
    {
        [UsedImplicitly]
        public string LocalName => Node.LocalName;

        [UsedImplicitly]
        public string RemoteType => Node.RemoteType;

        [UsedImplicitly]
        public string LocalType => Node.LocalType;

        [UsedImplicitly]
        public string RemoteAssociationName => Node.RemoteAssociationName;

        [UsedImplicitly]
        public string LocalAssociationName => Node.LocalAssociationName;

        [UsedImplicitly]
        public Image WarningOrErrorImage
        {
            get
            {
                // An error takes precedence: a node with both an error and a warning shows the
                // error icon, and a node with neither shows no image.
                if (!string.IsNullOrEmpty(Node.ErrorMessage))
                {
                    return Icons.Error;
                }
                return !string.IsNullOrEmpty(Node.WarningMessage) ? Icons.Warning : null;
            }
        }
    }
}
