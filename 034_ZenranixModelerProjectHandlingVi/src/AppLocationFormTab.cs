namespace Zenranix.Modeler.ProjectHandling.View.Openers
{
    /// <summary>
    /// The tabs of the open and download dialogs: where the app is stored.
    /// </summary>
    public enum AppLocationFormTab
    {
        TeamServer,
        PrivateServer,
        LocallyOnDisk
    }
}
