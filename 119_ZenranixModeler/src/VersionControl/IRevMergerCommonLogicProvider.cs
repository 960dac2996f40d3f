/*
 * Adds shared merge steps to a progress process: a version check, a project conversion and a
 * file-conflict check, each built around a merge state.
 */
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl
{
    internal interface IRevMergerCommonLogicProvider
    {
        /// <summary>
        /// Takes the revision as a Func rather than a value, with a flag for one revision earlier
        /// and a description.
        /// </summary>
        void AddCheckVersionStep(IProcess process, IMergeState state, Func<Revision> revision, bool oneRevisionEarlier, string revisionDescription);
        void AddConvertProjectStep(IProcess process, IMergeState state);
        void AddCheckFileConflictsStep(IProcess process, IMergeState state);
    }
}
