/*
 * Base class for the operations a change-workflow-state action can hold. Each subclass supplies
 * its own variable pointers and its own problem checks, which the owning action passes on.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Workflows.MicroflowActions {
	[ModelClass("Microflows", "WorkflowOperation", SdkName = "Microflows$WorkflowOperation")]
	public abstract class WorkflowOperation : DocumentObject<WorkflowOperationAction>, IUseVariables {
		public abstract IEnumerable<Pointer<string>> Variables { get; }

		public abstract void Check(IProblems problems);

		protected WorkflowOperation(WorkflowOperationAction container) : base(container) { }
	}
}
