/*
 * Result holding the Revision of a versioned file, which may be numeric, hash, Head or Root.
 */
using Zenranix.Modeler.Core.VersionControl;

namespace Zenranix.Modeler.VersionControl.Operations.Results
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
