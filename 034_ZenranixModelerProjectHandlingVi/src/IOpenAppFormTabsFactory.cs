namespace Zenranix.Modeler.ProjectHandling.View.Openers
{
    /// <summary>
    /// Builds the tabs of the open and download dialogs: where the app is stored (Team Server, a
    /// private server or only on disk), each remote tab with the disk-location part asked for.
    /// </summary>
    internal interface IOpenAppFormTabsFactory
    {
        TeamServerFormPart CreateTeamServerTab(DiskLocationOption diskLocationOption);
        PrivateServerFormPart CreatePrivateServerTab(DiskLocationOption diskLocationOption);
        LocalAppFormPart CreateLocalAppTab();
    }
}
