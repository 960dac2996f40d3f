using Zenranix.Common.Util;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Workflows.Conversion {
	/// <summary>
	/// The association names of the user task context variable were renamed so that the processing
	/// uses the 'Assignees' association while keeping the 'Assignee' association for backwards-compatibility.
	/// This conversion updates the existing references in the project to 'Assignees'.
	/// </summary>
	public class MultiUserTaskAssigneeAssociationConversion : OneTimeConversionBase {
		private readonly IUsagesProvider usagesProvider;
		public override string Name => "MultiUserTaskAssigneeAssociationConversion";

		public MultiUserTaskAssigneeAssociationConversion(IUsagesProvider usagesProvider) {
			this.usagesProvider = usagesProvider;
		}

		public override void Convert(IProject project) {
			// Postprocessing runs first, before usagesProvider applies the rename to the project.
			Postprocessor.PostprocessProjectStatic(project);
			AssociationIdentifier oldAssociation = AssociationIdentifier.FromString("System.WorkflowUserTask_Assignee");
			AssociationIdentifier newAssociation = AssociationIdentifier.FromString("System.WorkflowUserTask_Assignees");
			var assignees = new IdentifierRename(oldAssociation, newAssociation);

			// Rewrites every reference from the Assignee association to Assignees. The rename does
			// not remove the Assignee association itself.
			usagesProvider.ApplyRenames(project, new[]{ assignees });
		}
	}
}
