/*
 * Adds an end-of-path activity to the flow of every outcome of each parallel split, in workflows
 * from all module types and app store modules. The loop walks each workflow's parallel splits, and
 * FixIDs runs once per workflow after all its splits are changed.
 */
using System;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.Conversion {
	public class EndOfParallelPathConversion : OneTimeConversionBase {
		public override string Name => "EndOfParallelPathConversion";

		public override void Convert(IProject project) {
			foreach (Workflow wf in project.GetDocuments<Workflow>(ModuleTypeFilter.All, AppStoreModuleFilter.All)) {
				wf.GetAllStorageObjects<ParallelSplitActivity>().ForEach(AddEndOfParallelSplitPathActivity);
				FixIDs(wf);
			}
		}

		private static void AddEndOfParallelSplitPathActivity(ParallelSplitActivity parallelSplit) {
			parallelSplit.Outcomes.ForEach(outcome => {
				// The new activity's ID is made from the outcome's own PersistentId plus a fixed
				// text, and the same value is used for both ID and PersistentId.
				var activityId = GuidUtil.Create(outcome.PersistentId, "Stopper");
					
				var endOfParallelSplitActivity = new EndOfParallelSplitPathActivity(outcome.Flow) {
					ID = activityId,
					PersistentId = activityId,
					Caption = Localizations.I18n("End of parallel split path")
				};
					
				// The activity is built with the outcome's flow as its owner, and it only joins
				// that flow's activities through this call.
				WorkflowUtils.AddToFlow(endOfParallelSplitActivity, outcome.Flow);
			});
		}
	}
}
