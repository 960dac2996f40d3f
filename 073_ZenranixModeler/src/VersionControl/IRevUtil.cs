/*
 * Version-control helpers: reverting one changed storage unit, reverting a batch of project
 * documents, and resolving the project file when no conflicts remain. Both revert methods take a
 * RevOperationSource along with their targets.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Status;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.Git;

namespace Zenranix.Modeler.VersionControl
{
	public interface IRevUtil
	{
		void ResolveProjectFileIfNoConflicts();
		void RevertChangedDocument(IStorageUnit unit, RevOperationSource source);
		void RevertDocuments(IEnumerable<ProjectStatusItem> documents, RevOperationSource source);
	}
}
