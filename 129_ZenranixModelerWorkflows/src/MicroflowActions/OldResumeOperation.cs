/*
 * Obsolete operation that keeps a stored "ResumeOperation" element loadable. Its workflow variable
 * name is a plain auto-property rather than an UndoAware field, and Check reports nothing.
 */
#pragma warning disable 1591
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Workflows.MicroflowActions
{
	[ModelClass("Microflows", "ResumeOperation", SdkName = "Microflows$ResumeOperation"), Obsolete("Use Unpause operation instead")]
	public sealed class OldResumeOperation : WorkflowOperation, IWorkflowVariableOperation
	{
		[ModelProperty("WorkflowVariable", RetentionType.Storage, SdkName = "workflowVariable")]
		public string WorkflowVariable { get; set; }

		public OldResumeOperation(WorkflowOperationAction container) : base(container)
		{
			
		}

		/// <summary>
		/// Exposes the variable only when its name is non-empty; the pointer reads and writes
		/// WorkflowVariable directly.
		/// </summary>
		public override IEnumerable<Pointer<string>> Variables =>
			string.IsNullOrEmpty(WorkflowVariable)
				? Enumerable.Empty<Pointer<string>>()
				: new List<Pointer<string>> { PointerUtil.New(() => WorkflowVariable, v => WorkflowVariable = v) };

		/// <summary>
		/// Only loaded to be replaced by the unpause operation, so it reports nothing of its own.
		/// </summary>
		public override void Check(IProblems problems)
		{
		}
	}
}
