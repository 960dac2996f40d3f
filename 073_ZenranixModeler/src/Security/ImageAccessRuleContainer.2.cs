/*
 * Binds the generic access-rule container to the image entity. The owning ProjectSecurity goes to
 * the base class, and the single override returns SystemModule.ImageId as the entity whose access
 * rules it holds.
 */
using System.Windows.Forms;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Security
{
    [ModelClass("Security", "ImageAccessRuleContainer")]
    public class ImageAccessRuleContainer : AccessRuleContainerBase
    {
        public ImageAccessRuleContainer(ProjectSecurity container)
            : base(container)
        {
        }

        protected override EntityIdentifier EntityId
        {
            get { return SystemModule.ImageId; }
        }
    }
}
