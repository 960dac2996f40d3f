/*
 * Carries the revision of a versioned file, set once at construction.
 */
namespace Zenranix.Modeler.VersionControl.Api.Operations.Results
{
    public class VersionedFileInfo
    {
        public VersionedFileInfo(Revision revision)
        {
            Revision = revision;
        }

        public Revision Revision { get; }
    }
}
