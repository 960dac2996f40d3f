/*
 * Checks whether a revision falls inside any of a set of Subversion merge ranges; an empty set
 * gives false.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility;
using SharpSvn;

namespace Zenranix.Modeler.VersionControl
{
	static class SvnUtil
	{
		public static bool RangesContainRevision(long revision, IEnumerable<SvnMergeRange> svnMergeRangeCollection)
		{
			return svnMergeRangeCollection.Any((SvnMergeRange range) =>
			{
				// The lower bound passed is Start + 1, so for a range starting at 10 the check
				// begins at 11.
				return MathUtil.IsWithin(range.Start + 1, revision, range.End);
			});
		}
	}
}
