/*
 * Describes files to put in a package archive, with backslashes in paths turned into forward
 * slashes. One kind carries in-memory text, the other a source file on disk.
 */
using Zenranix.Common;
using System;
using System.IO;

namespace Zenranix.Modeler.Packages
{
	public abstract class PackageFileBase
	{
		protected PackageFileBase(string archiveFilePath)
		{
			ArchiveFilePath = archiveFilePath.Replace('\\', Path.AltDirectorySeparatorChar);
		}

		public string ArchiveFilePath { get; }
	}

	public class PackageFileFromContents : PackageFileBase
	{
		public PackageFileFromContents(string archiveFilePath, string contents)
			: base(archiveFilePath)
		{
			FileContents = contents;
		}

		public string FileContents
		{
			get;
		}
	}

	public class PackageFileFromDisk : PackageFileBase
	{
		/// <summary>
		/// The one path serves as both the archive path and the source path.
		/// </summary>
		public PackageFileFromDisk(string filePath)
			: base(filePath)
		{
			RelativeSourceFilePath = filePath.Replace('\\', Path.AltDirectorySeparatorChar);
		}

		public PackageFileFromDisk(string archiveFilePath, string relativeSourceFilePath)
			: base(archiveFilePath)
		{
			RelativeSourceFilePath = relativeSourceFilePath.Replace('\\', Path.AltDirectorySeparatorChar);
		}

		public string RelativeSourceFilePath { get; }

		/// <summary>
		/// Only the source path counts, so two entries naming the same source file under different
		/// archive paths are equal.
		/// </summary>
		public override bool Equals(object? other)
		{
			return other is PackageFileFromDisk otherFile && RelativeSourceFilePath == otherFile.RelativeSourceFilePath;
		}

		public override int GetHashCode()
		{
			return RelativeSourceFilePath.GetHashCode();
		}
	}
}
