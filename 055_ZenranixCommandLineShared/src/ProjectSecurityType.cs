/*
 * Describes ProjectSecurity documents as type "Security" with weight 2, reporting no user
 * interface texts.
 */
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Utility;

namespace Zenranix.CommandLine.Shared
{
	[Service]
	internal class ProjectSecurityType : ProjectDocumentTypeNoView<ProjectSecurity>
    {
		public override string Name => "Security";

		public override float Weight => 2;

		public override bool HasUserInterfaceTexts => false;
	}
}
