/*
 * Treats a file as auto-mergeable only when the first segment of its path relative to the project
 * folder is "theme-cache", ignoring case; for example, relative path theme-cache/a/b.css splits to
 * first segment "theme-cache" and returns true.
 */
using System.IO;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl
{
	public static class MergeUtil
	{
		public static bool IsAutoMergableFile(string projectDir, string filePath)
		{
			return filePath.ToRelativePath(projectDir).Split(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)[0].EqualsIgnoreCase("theme-cache");
		}
	}
}
