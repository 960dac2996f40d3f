/*
 * Creates the analytics events for starting and canceling a merge; by the NotNull annotations,
 * both methods expect non-null merge parameters.
 */
using JetBrains.Annotations;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Common;

namespace Zenranix.Modeler.VersionControl
{
	public interface IVersionControlAnalyticsEventFactory
	{
		IAnalyticsEvent CreateMergeCanceledEvent([NotNull] IMergeParameters mergeParameters, MergeCancellationReason reason);

		IAnalyticsEvent CreateMergeInitiatedEvent(RevMergeFormType mergeFormType, [NotNull] IMergeParameters mergeParameters);
	}
}
