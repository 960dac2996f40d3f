/*
 * Helpers for checking merge ranges and building a branch URL from a Subversion repository and
 * branch line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Branches;
using SharpSvn;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl
{
	public static class SvnUtil
	{
		/// <summary>
		/// Each range is checked from Start + 1 up to End, so a revision equal to a range's Start
		/// is not matched by that range's lower bound.
		/// </summary>
		public static bool RangesContainRevision(long revision, IEnumerable<SvnMergeRange> svnMergeRangeCollection)
			=> svnMergeRangeCollection.Any(range => MathUtil.IsWithin(range.Start + 1, revision, range.End));

		public static Uri GetBranchUri(IRemoteRepository remoteRepository, IRevLine branchLine)
		{
			// Both arguments must be the Subversion types, or ArgumentException names the wrong
			// parameter.
			if (!(remoteRepository is SvnRepository svnRepository))
			{
				throw new ArgumentException("SVN operations only work with SVN repositories.",
					nameof(remoteRepository));
			}

			if (!(branchLine is SvnRevLine svnBranchLine))
			{
				throw new ArgumentException("SVN operations only work with SVN branches.", nameof(branchLine));
			}

			// The branch's FullName is resolved against the root URI as a relative reference, so a
			// root without a trailing slash has its last path segment replaced.
			return new Uri(svnRepository.RemoteUri, svnBranchLine.FullName);
		}
	}
}
