/*
 * Access rule container for the system module's file document entity. All rule handling comes from
 * AccessRuleContainerBase; this class only supplies that entity id and its model class
 * registration.
 */
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Security
{
	[ModelClass("Security", "FileDocumentAccessRuleContainer", SdkName = "Security$FileDocumentAccessRuleContainer")]
	public sealed class FileDocumentAccessRuleContainer : AccessRuleContainerBase
	{
		protected override EntityIdentifier EntityId
		{
			get { return SystemModule.FileDocumentId; }
		}

		public FileDocumentAccessRuleContainer(ProjectSecurity container) : base(container)
		{
		}
	}
}
