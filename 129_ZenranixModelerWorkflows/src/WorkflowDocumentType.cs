/*
 * Registers workflows as a named document type in the common category and builds their identifiers
 * from the owning module's identifier plus the workflow name.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Common;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Workflows
{
	[Service]
	public class WorkflowDocumentType: NamedDocumentType<Workflow>
	{
		public override LocalizableString Name => "Workflow";

		public override INamedDocumentCategory Category => DocumentTypeRegistry.CommonCategory;

		public override Identifier CreateIdentifier(IModule module, string name)
		{
			return new WorkflowIdentifier(module.Identifier, name);
		}

		/// <summary>
		/// Returns true for every change, including deletions, so workflow edits never block
		/// updating a running project.
		/// </summary>
		public override bool AllowUpdatingRunningProject(IProject project, IEnumerable<Guid> changedDocumentsIDs, bool documentsWereDeleted)
		{
			return true;
		}
	}
}
