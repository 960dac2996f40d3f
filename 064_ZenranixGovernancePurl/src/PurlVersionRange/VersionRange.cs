/*
 * Models one interval of semantic versions, where each end is either inclusive or exclusive, and
 * tests whether a version lies inside it.
 */
using Zenranix.Common.Versioning;

namespace Zenranix.Governance.Purl.PurlVersionRange
{
	/// <summary>
	/// Purl-specific implementation of <a href="https://github.com/package-url/purl-spec/blob/version-range-spec/VERSION-RANGE-SPEC.rst">Version Range Spec</a>
	/// </summary>
	public class VersionRange
	{
		public static readonly SemanticVersion MinimalStart = SemanticVersion.Parse("0");
		public static readonly SemanticVersion MaximumEnd = SemanticVersion.Parse("999999");

		internal VersionRange(
			SemanticVersion start,
			bool startIncluded,
			SemanticVersion end,
			bool endIncluded)
		{
			Start = start;
			StartIncluded = startIncluded;
			End = end;
			EndIncluded = endIncluded;
		}

		/// <summary>
		/// Leaves the range open above: the end is MaximumEnd, and it is included.
		/// </summary>
		public VersionRange(SemanticVersion startSemanticVersion, bool startIncluded)
		{
			Start = startSemanticVersion;
			StartIncluded = startIncluded;
			End = MaximumEnd;
			EndIncluded = true;
		}

		public SemanticVersion Start { get; }

		public bool StartIncluded { get; }

		public SemanticVersion End { get; }

		public bool EndIncluded { get; }

		public bool IsInRange(SemanticVersion semanticComponentVersion)
		{
			// Example with start 1.0 excluded and end 2.0 included: 1.0 is rejected here, 1.5
			// passes both checks, and 2.0 passes because the end is inclusive.
			if (StartIncluded ? Start > semanticComponentVersion : Start >= semanticComponentVersion)
			{
				return false;
			}

			if (EndIncluded ? End < semanticComponentVersion : End <= semanticComponentVersion)
			{
				return false;
			}

			return true;
		}
	}
}
