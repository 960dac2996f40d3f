using System;

namespace Zenranix.Modeler.Utility
{
	/// <summary>
	/// Represents an archive that files, contents and directories can be added to and then saved.
	/// </summary>
	public interface IFileArchive : IDisposable
	{
		/// <summary>
		/// The first argument is the entry path inside the archive; the second is the file on disk
		/// whose bytes are stored there.
		/// </summary>
		void AddFile(string archiveFilePath, string filePath);

		/// <summary>
		/// Stores the string itself as the entry's content, so no file on disk is needed.
		/// </summary>
		void AddContent(string archiveFilePath, string content);

		/// <summary>
		/// Adds the given directory to the archive.
		/// </summary>
		void AddDirectory(string directory);

		/// <summary>
		/// Writes the archive to filePath and raises SaveProgress while it does so.
		/// </summary>
		void Save(string filePath);

		/// <summary>
		/// The arguments are the current and total counts, the same pair that
		/// IReportProgress.ReportProgress takes, so a handler can forward them directly.
		/// </summary>
		event Action<long, long> SaveProgress;
	}
}
