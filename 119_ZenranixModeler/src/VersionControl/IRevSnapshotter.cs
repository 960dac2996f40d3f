namespace Zenranix.Modeler.VersionControl
{
    /// <summary>
    /// The interface itself enforces no call order between Run and AddSnapshotFiles.
    /// </summary>
    public interface IRevSnapshotter
    {
        void Run();

        void AddSnapshotFiles(Ionic.Zip.ZipFile zipFile);
    }
}
