/*
 * Creates analytics events for merges that are initiated or cancelled. Each method picks the event
 * by the runtime type of the merge parameters. SvnMergeParameters give the Svn event with the
 * typed parameters; any other parameters, including null, give the Git event.
 */
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.AnalyticsEvents;
using Zenranix.Modeler.VersionControl.Branches;

namespace Zenranix.Modeler.VersionControl
{
    [Service]
    internal class VersionControlAnalyticsEventFactory : IVersionControlAnalyticsEventFactory
    {
        public IAnalyticsEvent CreateMergeCanceledEvent(IMergeParameters mergeParameters, MergeCancellationReason reason)
        {
            if (mergeParameters is SvnMergeParameters svnMergeParameters)
            {
                return new SvnMergeCanceledEvent(svnMergeParameters, reason);
            }

            // Git is the fallback, so any parameter type other than SvnMergeParameters is reported
            // as a Git merge.
            return new GitMergeCanceledEvent(mergeParameters, reason);
        }

        public IAnalyticsEvent CreateMergeInitiatedEvent(RevMergeFormType mergeFormType, IMergeParameters mergeParameters)
        {
            if (mergeParameters is SvnMergeParameters svnMergeParameters)
            {
                return new SvnMergeInitiatedEvent(mergeFormType, svnMergeParameters);
            }

            return new GitMergeInitiatedEvent(mergeFormType, mergeParameters);
        }
    }
}
