namespace Zenranix.Modeler.ProjectHandling.View.Openers
{
    /// <summary>
    /// What the disk-location part of a remote tab does: reuse a working copy already on disk, or
    /// always download a new one.
    /// </summary>
    public enum DiskLocationOption
    {
        OpenExisting,
        DownloadNew
    }
}
