/*
 * Pairs a project status kind with a relative path and gives the pair value equality. Two items
 * with the same status and path compare equal and produce the same hash, so they can serve as set
 * or dictionary keys.
 */
using Zenranix.Modeler.VersionControl.Status;

namespace Zenranix.Modeler.VersionControl
{
    public class RevFileStatusItem
    {
        public RevFileStatusItem(ProjectStatusKind status, string relativePath)
        {
            Status = status;
            RelativePath = relativePath;
        }

        public ProjectStatusKind Status { get; }

        public string RelativePath { get; }

        public bool Equals(RevFileStatusItem other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            return (Equals(other.Status, Status) && Equals(other.RelativePath, RelativePath));
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // The exact type check means an instance of a derived type never equals an instance of
            // this type here.
            if (obj.GetType() != typeof(RevFileStatusItem))
                return false;

            return Equals((RevFileStatusItem)obj);
        }

        public override int GetHashCode()
        {
            return (Status.GetHashCode() * 397) ^ RelativePath.GetHashCode();
        }
    }
}
