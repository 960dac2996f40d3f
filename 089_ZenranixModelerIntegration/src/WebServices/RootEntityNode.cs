/*
 * Presents one entity as a data node that always reads as checked, named by the entity's
 * identifier text and shown with the image the registry returns for that entity.
 */
using System.Drawing;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration.WebServices
{
    public class RootEntityNode : DataNode
    {
        private readonly IEntity rootEntity;

        public RootEntityNode(IEntity rootEntity)
        {
            this.rootEntity = rootEntity;
        }

        [UsedImplicitly]
        public bool IsChecked
        {
            get { return true; }
        }

        public override string Name
        {
            // A null entity gives an empty name instead of throwing.
            get { return rootEntity != null ? rootEntity.Identifier.ToString() : string.Empty; }
        }

        [UsedImplicitly]
        public Image Image
        {
            get { return ImageRegistry.Get(rootEntity); }
        }
    }
}
