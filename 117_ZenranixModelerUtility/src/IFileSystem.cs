using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Common;

namespace Zenranix.Modeler.Utility
{
	/// <summary>
	/// Abstraction of the file system
	/// </summary>
	public interface IFileSystem : IHasWhitelist
	{
		/// <summary>
		/// Reads the contents of the file specified by path, returning the contents of the file as a string
		/// </summary>
		/// <param name="filePath">The file to read</param>
		/// <returns>The contents of the file as a string</returns>
		string ReadAllText(string filePath);

		/// <summary>
		/// Writes specified string to a file, overwriting the file if it already exists, and creating the file if it does not
		/// </summary>
		/// <param name="filePath">The file to write to</param>
		/// <param name="contents">The string to write to the file</param>
		void WriteAllText(string filePath, string contents);

		/// <summary>
		/// Returns the fully qualified path of the current working directory
		/// </summary>
		/// <returns>A string containing the fully qualified path of the current working directory, or an empty string ("") if the current directory cannot be retrieved</returns>
		string GetCurrentDirectory();

		/// <summary>
		/// Determines whether the given path refers to an existing directory on disk
		/// </summary>
		/// <param name="path">The path to test</param>
		/// <returns>True if path refers to an existing directory; false if the directory does not exist or an error occurs while trying to determine if the specified directory exists</returns>
		bool DirectoryExists(string path);

		/// <summary>
		/// Meant for an existing directory; pair it with DirectoryExists when the path may be
		/// missing.
		/// </summary>
		bool IsDirectoryEmpty(string path);
		
		/// <summary>
		/// Lets callers treat directories on network locations differently from local ones. Like
		/// every other member, it works within the allowed-path whitelist inherited from
		/// IHasWhitelist.
		/// </summary>
		bool IsNetworkDirectory(string path);

		/// <summary>
		/// Determines whether the specified file exists
		/// </summary>
		/// <param name="filePath">The file to check</param>
		/// <returns>True if the caller has the required permissions andpathrefers to an existing file; false if the caller does not have sufficient permissions, path is null, an invalid
		/// path, or a zero-length string. Also returns false if path does not exist.</returns>
		bool FileExists(String filePath);

		/// <summary>
		/// Returns the date and time, in coordinated universal time (UTC), that the specified file or directory was last written to
		/// </summary>
		/// <param name="filePath">The file or directory for which to obtain write date and time information</param>
		/// <returns>A <see cref="DateTime"/> structure set to the date and time the specified file or directory was last written to. This value is expressed in UTC time</returns>
		DateTime GetLastWriteTimeUtc(String filePath);

		/// <summary>
		/// Creates all directories and subdirectories in the specified path unless they already exist
		/// </summary>
		/// <param name="path">The directory path to create</param>
		void CreateDirectory(String path);

		/// <summary>
		/// Returns the names of subdirectories (their full paths) in the specified directory
		/// </summary>
		/// <param name="path">The relative or absolute path to the directory to search. This string is not case-sensitive</param>
		/// <returns>An array of the names of subdirectories in path, or an empty array, if no subdirectories are found.</returns>
		string[] GetDirectories(string path);

		/// <summary>
		/// Returns the names of subdirectories (their full paths) that match the specified search pattern in the specified directory
		/// </summary>
		/// <param name="path">The relative or absolute path to the directory to search. This string is not case-sensitive</param>
		/// <param name="searchPattern">The search string pattern to match against folder names in <paramref name="path"/></param>
		/// <returns>An array of the names of subdirectories in path, or an empty array, if no subdirectories are found</returns>
		string[] GetDirectories(string path, string searchPattern);

		/// <summary>
		/// Opens a binary file, writes the specified string, and then closes the file. If the target file already exists, it is overwritten
		/// </summary>
		/// <param name="filePath">The file to write to</param>
		/// <param name="bytes">The bytes to write to the file</param>
		void WriteAllBytes(string filePath, byte[] bytes);

        /// <summary>
        /// Opens a binary file, writes the specified string, and then closes the file. If the target file already exists, it is overwritten. If <paramref name="flushToDisk"/> is set, flushes the stream to disk immediately before releasing it.
        /// </summary>
        /// <param name="filePath">The file to write to</param>
        /// <param name="bytes">The bytes to write to the file</param>
        /// <param name="flushToDisk">Flush the stream</param>
	    void WriteAllBytes(string filePath, byte[] bytes, bool flushToDisk);

		/// <summary>
		/// Returns the names of files (including their paths) that match the specified search pattern in the specified directory, using a value to determine whether to search subdirectories
		/// </summary>
		/// <param name="path">The directory to search</param>
		/// <param name="searchPattern">The search string to match against the names of files in path. This parameter can contain a combination of valid literal path and wildcard (* and ?) characters (see Remarks), but doesn't support regular expressions</param>
		/// <param name="searchOption">One of the enumeration values that specifies whether the search operation should include only the current directory or should include all subdirectories</param>
		/// <returns>
		/// An array of the full names (including paths) of the files in the specified directory that match the specified search pattern and option, or an empty array if no files are found
		/// </returns>
		string[] GetFilesInDirectory(string path, string searchPattern, SearchOption searchOption);

		/// <summary>
		/// Returns a relative path from a given directory to a file
		/// For example: PathUtils.ToRelativePath(“C:\Foo\Bar.txt”, “C:\Dir”) –> “..\Foo\Bar.txt”
		/// </summary>
		/// <param name="file">Fully qualified path to the file</param>
		/// <param name="directory">Fully qualified path to the directory</param>
		/// <returns>String with relative path formatted without ending path separator</returns>
		string ToRelativePath(String file, String directory);

		/// <summary>
		/// Returns an enumerable collection of file names that match a search pattern in a specified
		/// path, and optionally searches subdirectories.
		/// This is a method that works just like <see cref="GetFilesInDirectory"/> except the matches are returned
		/// in a lazy fashion rather than as an array. This is useful for very large directories
		/// where performance and memory usage are important issues and the whole result doesn't
		/// needed right off but instead may be able to break early due to available results.
		/// </summary>
		/// <param name="path">
		/// The directory to search
		/// </param>
		/// <param name="searchPattern">
		/// The search string to match against the names of files in path. This parameter can contain
		/// a combination of valid literal path and wildcard (* and ?) characters (see Remarks), but
		/// doesn’t support regular expressions.
		/// </param>
		/// <param name="searchOption">
		/// One of the enumeration values that specifies whether the search operation should include
		/// only the current directory or should include all subdirectories.
		/// </param>
		/// <returns>
		/// An enumerable collection of the full names (including paths) for the files in the directory
		/// specified by path and that match the specified search pattern and option.
		/// </returns>
		IEnumerable<string> EnumerateFilesInDirectory(string path, string searchPattern, SearchOption searchOption);

		/// <summary>
		/// Returns the names of directories (including their paths) that match the specified search pattern in the specified directory,
		/// and optionally searches subdirectories
		/// </summary>
		/// <param name="path">The directory to search</param>
		/// <param name="searchPattern">The search string to match against the names of directories in path. This parameter can contain a combination of valid literal path and
		/// wildcard (* and ?) characters (see Remarks), but doesn’t support regular expressions</param>
		/// <param name="searchOption">One of the enumeration values that specifies whether the search operation should include only the current directory or should include all subdirectories</param>
		/// <returns>
		/// An array of the full names (including paths) of the directories in the specified directory that match the specified search pattern and option, or an empty array if no files are found
		/// </returns>
		IEnumerable<string> EnumerateDirectoriesInDirectory(string path, string searchPattern, SearchOption searchOption);

		/// <summary>
		/// Deletes the specified directory and, if indicated, any subdirectories and files in the directory
		/// </summary>
		/// <param name="path">The name of the directory to remove</param>
		void DeleteDirectory(string path);

		/// <summary>
		/// Wipes the specified directory and any subdirectories and files in the directory. For example, try to delete until
		/// it's successful or it's attempted too much.
		/// </summary>
		/// <param name="path">The name of the directory to remove</param>
		void CleanDirectory(string path);

		/// <summary>
		/// Deletes all files in the specified directory
		/// </summary>
		/// <param name="path">The path commonly used to mean one of following:
		/// - The path given to us by a user that should follow the platform convention.
		/// - Path string format follows: &lt;c&gt;folder∖file.name.extension&lt;/c&gt; 
		/// </param>
		void DeleteAllFilesInDirectory(string path);


		/// <summary>
		/// Opens a binary file, reads the contents of the file into a byte array, and then closes the file
		/// </summary>
		/// <param name="filePath">The file to open for reading</param>
		/// <returns>A byte array containing the contents of the file</returns>
		byte[] ReadAllBytes(String filePath);

		/// <summary>
		/// Deletes the specified file, if it exists
		/// </summary>
		/// <param name="filePath">The name of the file to be deleted</param>
		void DeleteFile(String filePath);

		/// <summary>
		/// Creates a new file, writes the specified string to the file, and then closes the file
		/// </summary>
		/// <param name="filePath">The file that string will be written to</param>
		/// <param name="contents">The string to write to the file</param>
		/// <param name="encoding">
		/// Encoding of the text letters
		/// </param>
		void WriteAllText(string filePath, string contents, System.Text.Encoding encoding);

		/// <summary>
		/// Opens a text file (with detect byte order mask - BOM), reads all lines of the file, and then closes the file.
		/// </summary>
		/// <param name="filePath">The file to open for reading</param>
		/// <returns>A string array containing all lines of the file</returns>
		string[] ReadAllLines(string filePath);

		/// <summary>
		/// Sets the specified <see cref="FileAttributes"/> of the file on the specified path
		/// </summary>
		/// <param name="filePath">The path to the file</param>
		/// <param name="attributes">The <see cref="FileAttributes"/> to set</param>
		void SetAttributes(string filePath, FileAttributes attributes);

		/// <summary>
		/// Gets the <see cref="FileAttributes"/>s of the file on the path
		/// </summary>
		/// <param name="filePath">The path to the file</param>
		FileAttributes GetAttributes(string filePath);

		/// <summary>
		/// Opens a file for reading
		/// </summary>
		/// <param name="filePath">The file to be opened for reading</param>
		/// <returns>A read-only <see cref="Stream"/> on the specified path</returns>
		Stream OpenFileForReading(string filePath);

		/// <summary>
		/// Creates a file and opens a stream for writing
		/// </summary>
		/// <param name="filePath">The path and name of the file to create</param>
		/// <returns>A <see cref="Stream"/> that writes to the specified file</returns>
		Stream OpenNewFileForWriting(string filePath);

		/// <summary>
		/// The text counterpart of OpenNewFileForWriting. The caller owns the returned writer and
		/// must dispose it to flush and release the file.
		/// </summary>
		StreamWriter OpenNewTextFileForWriting(string filePath);

		/// <summary>
		/// Copies an existing file to a new file
		/// </summary>
		/// <param name="sourceFilePath">The file to copy</param>
		/// <param name="destinationFilePath">The name of the destination file</param>
		void CopyFile(string sourceFilePath, string destinationFilePath);

		/// <summary>
		/// Copies the directory to a destination
		/// </summary>
		/// <param name="sourceDir">Name of the directory to copy</param>
		/// <param name="destinationDir">The name of the destination directory</param>
        /// <param name="filter">The filter that determines which files and directories are included in the copying procedure.</param>
		void CopyDirectory(string sourceDir, string destinationDir, Func<string, bool> filter = null);
		
		/// <summary>
		/// Moves a file to a destination. Optionally allows overwriting existing the destination file
		/// </summary>
		/// <param name="sourceFilePath">The name of the file to be moved</param>
		/// <param name="destinationFilePath">The new name of the file</param>
		/// <param name="overwrite">If <code>true</code>, the destination file may be overwritten</param>
		void MoveFile(string sourceFilePath, string destinationFilePath, bool overwrite = false);

		/// <summary>
		/// Moves a directory and its contents to a new location
		/// </summary>
		/// <param name="sourcePath">The path of the file or directory to move</param>
		/// <param name="destinationPath">The path to the new location for path</param>
		void MoveDirectory(string sourcePath, string destinationPath);

		/// <summary>
		/// Creates a new file, writes a collection of strings to the file, and then closes the file
		/// </summary>
		/// <param name="filePath">The file that string will be written to</param>
		/// <param name="lines">The string array to write to the file</param>
		void WriteAllLines(string filePath, string[] lines);

		/// <summary>
		/// Creates an empty file
		/// </summary>
		/// <param name="filePath">The file that is to be created</param>
		void CreateEmptyFile(string filePath);

		/// <summary>
		/// Gets the file size in bytes
		/// </summary>
		/// <param name="filePath">The path of the file</param>
		/// <returns>The length in bytes</returns>
		long GetFileLength(string filePath);

		/// <summary>
		/// Deletes an empty directory from a specified path
		/// </summary>
		/// <param name="path">The name of the empty directory to remove. This directory must be writable or empty</param>
		/// <param name="recursive">By default only one level will be attempted to clean</param>
		void DeleteDirectoryIfEmpty(string path, bool recursive);
	}

	/// <summary>
	/// Abstraction of the File.WriteAllText to be used in cases when file should be written by file system even if
	/// it locked file system - eg. lock file :)
	/// </summary>
	public interface IUnsafeFileSystem
	{
		/// <inheritdoc cref="System.IO.File.Delete"/>
		void Delete(string filePath);

		/// <inheritdoc cref="System.IO.File.Exists"/>
		bool Exists(string filePath);

		/// <inheritdoc cref="System.IO.File.ReadAllText"/>
		string ReadAllText(string filePath);

		/// <inheritdoc cref="System.IO.File.WriteAllText(string, string)"/>
		void WriteAllText(string filePath, string contents);
	}
}
