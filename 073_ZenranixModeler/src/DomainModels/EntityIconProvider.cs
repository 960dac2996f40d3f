/*
 * Picks the icon for an entity in two parallel forms, an Eto image and a legacy System.Drawing
 * image. The entity's own image takes precedence. Otherwise the icon marks the entity as remote,
 * non-persistable or regular, checked in that order.
 */
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
    [Service]
    internal class EntityIconProvider : ObjectIconProvider<Entity>
    {
        public override Eto.Drawing.Image GetIcon(Entity entity)
        {
            // When an image id is set but does not resolve, the remote and persistable checks are
            // skipped and the method returns null.
            if (entity.ImageId != null)
            {
                MxImage image = entity.ImageId.Resolve<MxImage>(entity);
                if (image != null) return image.EtoImage;
            }
            else if (entity.IsRemote)
            {
                return EtoIcons.EntityRemote;
            }
            else if (!entity.Persistable)
            {
                return EtoIcons.EntityNonPersistable;
            }
            else
            {
                return EtoIcons.Entity;
            }

            return null;
        }

        public override Image GetLegacyIcon(Entity entity)
        {
            if (entity.ImageId != null)
            {
                MxImage image = entity.ImageId.Resolve<MxImage>(entity);
                if (image != null) return image.Image;
            }
            else if (entity.IsRemote)
            {
                return Icons.EntityRemote;
            }
            else if (!entity.Persistable)
            {
                return Icons.EntityNonPersistable;
            }
            else
            {
                return Icons.Entity;
            }

            return null;
        }
    }
}
