/*
 * Defines the microflow action that changes a workflow's state by holding exactly one workflow
 * operation. It passes both its variable pointers and its problem checks on to that operation.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System;

namespace Zenranix.Modeler.Workflows.MicroflowActions {
	[ModelClass("Microflows", "WorkflowOperationAction", SdkName = "Microflows$WorkflowOperationAction")]
	[UIName("Change workflow state")]
	[AllowedFlows(AllowedIn.Microflows)]
	public sealed class WorkflowOperationAction : MicroflowAction, IUseVariables {
		private readonly UndoAware<WorkflowOperation> _operation;

		[ModelProperty("Operation", RetentionType.Both, SdkName = "operation")]
		public WorkflowOperation Operation {
			get { return _operation.Value; }
			set {
				// A null operation is rejected, so Variables and Check can always call the
				// operation.
				if (value == null) {
					throw new ArgumentNullException("value");
				}
				_operation.Value = value;
				// The new operation is reparented to this action after it is stored.
				value.Container = this;
			}
		}

		public WorkflowOperationAction(ActionActivity container) : base(container) {
			// Every new action starts with an abort operation owned by itself.
			_operation = new UndoAware<WorkflowOperation>(this, new AbortOperation(this));
		}

		public IEnumerable<Pointer<string>> Variables => Operation.Variables;
		
		public override string GetCaption() {
			return LocalizableDescription.Type(typeof(WorkflowOperationAction));
		}

		public override void Check(IProblems problems) {
			base.Check(problems);
			// The base checks run first, then the operation's own checks.
			Operation.Check(problems);
		}

		public override string GetHelpPageName() {
			return "change-workflow-state";
		}
	}
}
