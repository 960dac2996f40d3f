using Zenranix.Modeler.ProjectHandling.Openers;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Branches;

namespace Zenranix.Modeler.ProjectHandling.View.Openers
{
    /// <summary>
    /// The part of a remote tab that says where on disk the selected branch goes, and what to open
    /// once the dialog is committed.
    /// </summary>
    internal interface IDiskLocationFormPart
    {
        void CollectControls(IGroup grp);
        void SetSelectedBranch(IRemoteRepository repository, IRevLine selectedBranch, string suggestedProjectName);
        void ClearSelectedBranch();
        bool BeforeCommit(IRemoteRepository repository, IRevLine selectedBranch);
        OpenAppData GetOpenAppData(IRemoteRepository repository, IRevLine selectedBranch, ISprintrProject selectedSprintrProject = null);
    }
}
