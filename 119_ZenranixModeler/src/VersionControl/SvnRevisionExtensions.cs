/*
 * Converts the program's Revision kinds into SharpSvn revisions and reads the number out of
 * numbered revisions.
 */
using System;
using Zenranix.Modeler.Core.VersionControl;
using SharpSvn;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl
{
	internal static class SvnRevisionExtensions
	{
		/// <summary>
		/// A numbered revision maps to its number, head maps to Head and root maps to revision
		/// zero. Any other kind throws NotSupportedException.
		/// </summary>
		public static SvnRevision ToSvnRevision(this Revision revision) => 
			revision is Revision.NumRevision numRevision ? numRevision.Revision
			: revision is Revision.HeadRevision ? SvnRevision.Head
			: revision is Revision.RootRevision ? SvnRevision.Zero
			: throw new NotSupportedException("Unsupported Revision type");

		public static bool IsNum(this Revision revision, out long num)
		{
			if (revision is Revision.NumRevision numRevision)
			{
				num = numRevision.Revision;
				return true;
			}

			// -1 is returned together with false for head, root or any other non-numbered
			// revision.
			num = -1;
			return false;
		}
	}
}
