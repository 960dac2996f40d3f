/*
 * Analytics event for a started Git merge, reporting the branch name and reintegration flag. The
 * event type name is chosen once in the constructor from the kind of merge form used.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.VersionControl.Branches;

namespace Zenranix.Modeler.VersionControl.AnalyticsEvents
{
	internal class GitMergeInitiatedEvent : IAnalyticsEvent
	{
		public string EventType { get; }

		private readonly IMergeParameters mergeParameters;

		/// <summary>
		/// Because the name is resolved here, an unknown form type throws when the event is
		/// created, not when it is sent.
		/// </summary>
		public GitMergeInitiatedEvent(RevMergeFormType mergeFormType, IMergeParameters mergeParameters)
		{
			this.mergeParameters = mergeParameters;
			this.EventType = GetEventName(mergeFormType);
		}

		public Dictionary<string, string> ToDictionary()
		{
			return new Dictionary<string, string>
			{
				{ "branch_name", mergeParameters.SelectedBranch.Name },
				{ "is_reintegration", mergeParameters.ReintegrateBranch.ToString() }
			};
		}

		/// <summary>
		/// Maps each known form type to its own event name; any other value throws
		/// InvalidEnumArgumentException.
		/// </summary>
		private static string GetEventName(RevMergeFormType mergeFormType)
		{
			switch (mergeFormType)
			{
				case RevMergeFormType.Wizard: return "MERGE_INITIATED_GIT";
				case RevMergeFormType.PortFix: return "PORT_FIX_MERGE_INITIATED_GIT";
				case RevMergeFormType.Feature: return "FEATURE_MERGE_INITIATED_GIT";
				case RevMergeFormType.Advanced: return "ADVANCE_MERGE_INITIATED_GIT";
				default: throw new System.ComponentModel.InvalidEnumArgumentException(nameof(mergeFormType), (int)mergeFormType, typeof(RevMergeFormType));
			}
		}
	}
}
