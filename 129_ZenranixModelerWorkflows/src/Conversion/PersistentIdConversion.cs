using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Workflows.Model;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Workflows.Conversion {
	/// <summary>
	/// WorkflowPersistenceId was introduced in M3. This conversions initializes it with the existing ID
	/// for existing documents, preserving references from Microflow activities.
	/// </summary>
	public class PersistentIdConversion : OneTimeConversionBase {
		public override string Name => "PersistentIdConversion";

		public override void Convert(IProject project) {
			// Covers all App Store modules and system documents as well as user modules.
			foreach (Workflow wf in project.GetDocuments<Workflow>(ModuleTypeFilter.All, AppStoreModuleFilter.All)) {
				UpdateId(wf);
				// Nested objects get the same treatment as the workflow: PersistentId becomes
				// equal to the current ID.
				wf.GetAllStorageObjects<IHasPersistentId>().ForEach(UpdateId);
				FixIDs(wf);
			}
		}

		private static void UpdateId(IHasPersistentId hasPersistentId) {
			hasPersistentId.PersistentId = hasPersistentId.ID;
		}
	}
}
