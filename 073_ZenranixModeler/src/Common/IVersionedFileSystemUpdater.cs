using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using System;
#nullable enable

namespace Zenranix.Modeler.Common
{
	///<summary>
	/// The versioned file system updater.
	///</summary>
	public interface IVersionedFileSystemUpdater
	{
		/// <summary>
		/// Move Versioned File FilePath for the given .
		/// </summary>
		bool MoveFile(ActionMode mode, string resourceName, string srcFilePath, string dstFilePath);

		/// <summary>
		/// Delete Versioned File FilePath for the given.
		/// </summary>
		void DeleteFile(string resourceName, string filePath);

		/// <summary>
		/// Revert versioned content of the given path.
		/// </summary>
		void Revert(String path);

		/// <summary>
		/// Move Versioned Directory src to new dst for the given.
		/// </summary>
		bool MoveDirectory(string resourceName, String srcDir, String dstDir);

		/// <summary>
		/// Delete Versioned Directory dir for the given.
		/// </summary>
		void DeleteDirectory(string resourceName, String dir);
	}

	///<summary>
	/// Versioned resource handler.
	///</summary>
	[RegisterAll]
	public interface IVersionedResourceHandler
	{
		/// <summary>
		/// Tells whether the handler can handle the given path.
		/// </summary>
		bool CanHandle(string path);

		/// <summary>
		/// Updates file in versioned file system, i.e. a change has been made for a specified file that needs to be propagated to the file system.
		/// </summary>
		void MoveFile(string srcFilePath, string dstFilePath);

		/// <summary>
		/// Updates directory in versioned file system, i.e. a change has been made for a specified directory that needs to be propagated to the file system.
		/// </summary>
		void MoveDirectory(string srcDir, string dstDir);

		/// <summary>
		/// Deletes file in versioned file system, i.e. a change has been made for a specified file that needs to be propagated to the file system.
		/// </summary>
		void DeleteFile(string filePath);

		/// <summary>
		/// Deletes directory in versioned file system, i.e. a change has been made for a specified directory that needs to be propagated to the file system.
		/// </summary>
		void DeleteDirectory(string dir);

		///<summary>
		/// Reverts file in versioned file system, i.e. a change has been made for a specified file that needs to be propagated to the file system.
		///</summary>
		void Revert(string path);
	}
}
