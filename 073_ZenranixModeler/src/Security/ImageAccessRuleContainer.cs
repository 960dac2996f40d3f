/*
 * Access rule container for the system module's image entity. All rule handling comes from
 * AccessRuleContainerBase; this class only supplies that entity id and its model class
 * registration.
 */
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Security
{
	[ModelClass("Security", "ImageAccessRuleContainer", SdkName = "Security$ImageAccessRuleContainer")]
	public sealed class ImageAccessRuleContainer : AccessRuleContainerBase
	{
		protected override EntityIdentifier EntityId
		{
			get { return SystemModule.ImageId; }
		}

		public ImageAccessRuleContainer(ProjectSecurity container) : base(container)
		{
		}
	}
}
