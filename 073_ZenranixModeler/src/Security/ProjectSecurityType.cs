/*
 * Registers the project security document type as a service. It creates a ProjectSecurity document
 * for a project and reports a weight of 2, the name "Security", and no user interface texts.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Security
{

	[Service]
	class ProjectSecurityType : ProjectDocumentType<ProjectSecurity>
	{
		public override ProjectDocument CreateDocument(IProject project)
		{
			return new ProjectSecurity(project);
		}

		public override float Weight => 2;

		public override LocalizableString Name => "Security";

		public override bool HasUserInterfaceTexts => false;
	}
}
