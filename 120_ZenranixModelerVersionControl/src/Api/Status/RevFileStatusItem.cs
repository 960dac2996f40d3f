/*
 * Records one file's project status, relative path and conflict flag, with value equality over all
 * three.
 */
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage.Mpr;

namespace Zenranix.Modeler.VersionControl.Api.Status
{
    public class RevFileStatusItem
    {
        public RevFileStatusItem(ProjectStatusKind status, string relativePath, bool isConflicted = false)
        {
            Status = status;
            RelativePath = relativePath;
            IsConflicted = isConflicted;
        }

        public ProjectStatusKind Status { get; }
        public string RelativePath { get; }
        public bool IsConflicted { get; }
        /// <summary>
        /// Computed from RelativePath on every read.
        /// </summary>
        public bool IsMprRelatedFile => MprUtils.IsMprRelatedFile(RelativePath);

        public bool Equals(RevFileStatusItem other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            // RelativePath is compared with string equality, which is ordinal and case-sensitive.
            return Equals(other.Status, Status) && Equals(other.RelativePath, RelativePath) && other.IsConflicted == IsConflicted;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            RevFileStatusItem i = obj as RevFileStatusItem;
            return i != null && Equals(i);
        }

        public override int GetHashCode()
        {
            // IsConflicted is left out, which still keeps equal items hashing alike. For Modified,
            // 5 times 397 is 1985, which is then XORed with the path's hash.
            return (Status.GetHashCode() * 397) ^ RelativePath.GetHashCode();
        }
    }
}
