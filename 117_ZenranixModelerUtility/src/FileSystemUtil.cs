using System;
using System.IO;
using System.Linq;
using Zenranix.Common;

namespace Zenranix.Modeler.Utility
{
	public static class FileSystemUtil
	{
		/// <summary>
		/// Determines whether the [is valid file name] [the specified wannabe file name].
		/// </summary>
		/// <param name="wannabeFileName">Name of the wannabe file.</param>
		/// <returns><c>true</c> if [is valid file name] [the specified wannabe file name]; otherwise, <c>false</c>.</returns>
		public static bool IsValidFileName(string wannabeFileName)
		{
			var invalidChars = Path.GetInvalidFileNameChars();
			return wannabeFileName.All(c => !invalidChars.Contains(c));
		}

		/// <summary>
		/// Determines whether the specified path is directory.
		/// </summary>
		/// <param name="path">The file or directory path.</param>
		/// <returns>
		///   <c>true</c> if the specified path is directory; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsDirectory(string path)
		{
			var attributes = File.GetAttributes(path);
			return ((attributes & FileAttributes.Directory) != 0);
		}

		/// <summary>
		/// Any reparse point counts, so junctions and other reparse kinds also return true.
		/// </summary>
		public static bool IsSymbolicLink(string path)
		{
			var attributes = File.GetAttributes(path);
			return ((attributes & FileAttributes.ReparsePoint) != 0);
		}
	}

}
