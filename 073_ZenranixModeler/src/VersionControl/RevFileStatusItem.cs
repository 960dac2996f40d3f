/*
 * Pairs a project status with a relative file path and gives the pair value equality.
 */
using Zenranix.Modeler.VersionControl.Status;

namespace Zenranix.Modeler.VersionControl
{
	public class RevFileStatusItem
	{
        public ProjectStatusKind Status { get; private set; }
		public string RelativePath { get; private set; }

        public RevFileStatusItem(ProjectStatusKind status, string relativePath)
        {
            Status = status;
			RelativePath = relativePath;
		}

		public bool Equals(RevFileStatusItem other)
		{
			if (other == null)
			{
				return false;
			}

			if (ReferenceEquals(this, other))
			{
				return true;
			}

			// Two items are equal only when both their status and their path match.
			return Equals(other.Status, Status) && Equals(other.RelativePath, RelativePath);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			if (ReferenceEquals(this, obj))
			{
				return true;
			}

			// An exact type check, so an instance of a subclass never equals a base instance.
			if (obj.GetType() != typeof(RevFileStatusItem))
			{
				return false;
			}

			return Equals((RevFileStatusItem)obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// Combines the two hashes with the multiplier 397 and XOR. RelativePath must be
				// non-null here, because GetHashCode is called on it.
				return (Status.GetHashCode() * 397) ^ RelativePath.GetHashCode();
			}
		}
	}
}
