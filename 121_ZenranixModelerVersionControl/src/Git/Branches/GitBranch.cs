/*
 * Base for git branches that wraps a branch reference. Name, FriendlyName and CanonicalName are
 * read straight from that reference, while the main-branch flag and the last-change time belong to
 * the branch itself. The captions format Name for display.
 */
using Zenranix.Modeler.VersionControl.Api.Branches;
using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl.Git.Branches
{

	/// <summary>
	/// Equality compares Name, and the hash code uses Name too. Two equal branches whose
	/// canonical names differ hash alike.
	/// </summary>
	public abstract class GitBranch : IGitBranch
	{
		private readonly IBranchRef branchRef;

		public bool IsMainBranch { get;  }

		protected GitBranch(IBranchRef branchRef, bool isMainBranch)
		{
			IsMainBranch = isMainBranch;
			this.branchRef = branchRef;
		}

		public Option<DateTime> LastChanged { get; set; }
		
		public string Name => branchRef.Name;
		public string FriendlyName => branchRef.FriendlyName;
		public string CanonicalName => branchRef.CanonicalName;
		
		/// <summary>
		/// A main branch named "main" gives "Main line ('main')", and any other branch, such as
		/// "dev", gives "Branch line 'dev'".
		/// </summary>
		public virtual string Caption => IsMainBranch ? $"Main line ('{Name}')" : $"Branch line '{Name}'";

		public virtual string ShortCaption => IsMainBranch ? Caption : Name;

		public string FullName => Name;

		public string WebSafeName => Name;

		public override bool Equals(object other)
		{
			if (other is null)
			{
				return false;
			}

			if (ReferenceEquals(this, other))
			{
				return true;
			}

			// Objects that are not branches fail the pattern test and compare unequal.
			return other is IGitBranch branch && Equals(branch);
		}
        
		bool Equals(IGitBranch other)
		{
			return Name == other.Name;
		}

		public override int GetHashCode()
		{
			// A null Name hashes to 0.
			return Name?.GetHashCode() ?? 0;
		}

	}
}
