using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Utility.Versioning
{
	public static class VersionUtil
	{
		public static List<int> GetParts(string version)
		{
			// Both dots and dashes separate parts, e.g. "10.21.0-dev" splits into "10", "21", "0",
			// "dev".
			var versionVectorStr = version.Split(new[] { '.', '-' });
			var versionVector = new List<int>();
			foreach (var s in versionVectorStr)
			{
				if (!int.TryParse(s, out var value))
				{
					// Stops at the first non-numeric part, so later numbers are dropped: "1.x.3"
					// gives only [1].
					break;
				}
				versionVector.Add(value);
			}

			return versionVector;
		}

		/// <summary>
		/// Returns a <see cref="Version"/> object containing the version string's major, minor, build and revision numbers, defaulting to zero if not present.
		/// </summary>
		/// <param name="version">A version string.</param>
		public static Version GetNumericVersion(string version)
		{
			using (var s = GetParts(version).GetEnumerator())
			{
				var major = s.MoveNext() ? s.Current : 0;
				var minor = s.MoveNext() ? s.Current : 0;
				var build = s.MoveNext() ? s.Current : 0;
				var revision = s.MoveNext() ? s.Current : 0;
				return new Version(major, minor, build, revision);
			}
		}

		/// <summary>
		/// Compares two version vectors. Version vectors are a list of integers forming the parts of a version.
		/// </summary>
		/// <param name="parts1">The first version vector.</param>
		/// <param name="parts2">The second version vector.</param>
		/// <returns>1 if parts1 is greater than parts2, 0 if they're equal or -1 if parts1 is less than parts2.</returns>
		public static int CompareParts(List<int> parts1, List<int> parts2)
		{
			// A longer vector with an equal prefix is greater: [1, 2] is less than [1, 2, 0].
			for (var i = 0;; i++)
			{
				if (parts1.Count == i)
				{
					if (parts2.Count == i)
					{
						return 0;
					}
					return -1;
				}

				if (parts2.Count == i)
				{
					return 1;
				}

				var value = parts1[i] - parts2[i];
				if (value > 0)
				{
					return 1;
				}

				if (value < 0)
				{
					return -1;
				}
			}
		}
	}
}
