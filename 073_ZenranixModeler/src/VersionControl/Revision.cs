/*
 * Identifies a revision either by a specific number through Num or as the shared Head instance.
 * The nested subclasses are internal, so code outside the assembly chooses the kind only through
 * these two members.
 */
namespace Zenranix.Modeler.VersionControl
{
    public abstract class Revision
    {
        public static Revision Num(long revision)
        {
            return new NumRevision(revision);
        }

        public static Revision Head { get; } = new HeadRevision();

        internal class HeadRevision : Revision
        {
        }

        internal class NumRevision : Revision
        {
            public NumRevision(long revision)
            {
                Revision = revision;
            }

            public long Revision { get; }
        }
    }
}
