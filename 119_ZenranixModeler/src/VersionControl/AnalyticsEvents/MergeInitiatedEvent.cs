/*
 * Builds the analytics event sent when a merge starts. The constructor maps the merge form type to
 * an event name once. ToDictionary later reads the stored merge parameters and reports the branch
 * name, the start and end revisions and the reintegration flag as strings.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.VersionControl.AnalyticsEvents {
	public class MergeInitiatedEvent : IAnalyticsEvent {
		private readonly Branches.MergeParameters mergeParameters;

		public MergeInitiatedEvent(RevMergeFormType mergeFormType, Branches.MergeParameters mergeParameters) {
			this.mergeParameters = mergeParameters;
			EventType = GetEventName(mergeFormType);
		}

		public string EventType { get; }

		public Dictionary<string, string> ToDictionary() {
			return new Dictionary<string, string> {
				{"branch_name", this.mergeParameters.SelectedBranch.Name},
				{"start_revision", this.mergeParameters.StartCommit.Revision.ToString()},
				{"end_revision", this.mergeParameters.EndCommit.Revision.ToString()},
				{"is_reintegration", this.mergeParameters.ReintegrateBranch.ToString()},
			};
		}

		private static string GetEventName(RevMergeFormType mergeFormType) {
			switch (mergeFormType) {
				case RevMergeFormType.Wizard:
					return "MERGE_INITIATED";
				case RevMergeFormType.PortFix:
					return "PORT_FIX_MERGE_INITIATED";
				case RevMergeFormType.Feature:
					return "FEATURE_MERGE_INITIATED";
				case RevMergeFormType.Advanced:
					return "ADVANCE_MERGE_INITIATED";
				default:
					// A form type without a case here makes the constructor throw, so no event is
					// built without a name.
					throw new InvalidEnumArgumentException(nameof(mergeFormType), (int)mergeFormType, typeof(RevMergeFormType));
			}
		}
	}
}
