/*
 * Wraps System.IO file and directory calls behind IFileSystem and logs a debug line before and
 * after most of them. Most operations that read or change content call the inherited
 * EnsurePathSafety before touching disk. Existence checks, listings and attribute reads go
 * straight to System.IO. The constructor seeds the inherited allowed-path list from every injected
 * provider. The Delete and Clean methods send their removals through the recursive
 * DeleteFileSystemInfo, and the static link helpers resolve a reparse point's target through two
 * kernel32 calls.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Utility
{
    [Service]
    public class FileSystem : WhitelistAware, IFileSystem
    {
        /// <summary>
        /// Only OpenNewFileForWriting and OpenNewTextFileForWriting check this, using &gt;=. A path
        /// of exactly 260 characters is therefore rejected there with PathTooLongException before
        /// any disk access.
        /// </summary>
        public const long MAX_PATH_LENGTH = 260L;

        private readonly ILogger logger;

        public FileSystem(ILogManager logManager, System.Collections.Generic.IEnumerable<IFileSystemDefaultAllowedPathProvider> defaultAllowedPathProviders) : base(logManager)
        {
            logger = logManager.GetCurrentClassLogger();
            // Distinct uses ordinal, case-sensitive string comparison, so one folder spelled with
            // different case or with a trailing separator is not merged here.
            var allPaths = defaultAllowedPathProviders.SelectMany(p => p.GetDefaultAllowedPaths()).Distinct();
            foreach (var path in allPaths)
            {
                // Folders that don't exist on this machine are skipped, so a provider may return
                // absent paths without harm.
                if (DirectoryExists(path))
                {
                    AddAllowedPath(path);
                }
            }
        }

        public string ReadAllText(string filePath)
        {
            logger.Debug("Reading: " + filePath);
            EnsurePathSafety(filePath);
            // UTF-8 is the fallback decoding, and a byte order mark at the start of the file still
            // decides the encoding.
            var result = File.ReadAllText(filePath, System.Text.Encoding.UTF8);
            logger.Debug("Read: " + filePath);
            return result;
        }

        public byte[] ReadAllBytes(string filePath)
        {
            logger.Debug("Reading: " + filePath);
            EnsurePathSafety(filePath);
            var data = File.ReadAllBytes(filePath);
            logger.Debug("Read: " + filePath);
            return data;
        }

        public string[] ReadAllLines(string filePath)
        {
            logger.Debug("Reading: " + filePath);
            EnsurePathSafety(filePath);
            var result = File.ReadAllLines(filePath, System.Text.Encoding.UTF8);
            logger.Debug("Read: " + filePath);
            return result;
        }

        public void SetAttributes(string filePath, FileAttributes attributes)
        {
            logger.Debug("Setting attributes on: " + filePath);
            EnsurePathSafety(filePath);
            File.SetAttributes(filePath, attributes);
            logger.Debug("Set attributes on: " + filePath);
        }

        public FileAttributes GetAttributes(string filePath)
        {
            logger.Debug("Reading attributes of: " + filePath);
            var result = File.GetAttributes(filePath);
            logger.Debug("Get attributes of: " + filePath);
            return result;
        }

        public void WriteAllText(string filePath, string contents)
        {
            logger.Debug("Writing to: " + filePath);
            EnsurePathSafety(filePath);
            // Without an encoding argument, File.WriteAllText writes UTF-8 with no byte order mark
            // and replaces any existing file.
            File.WriteAllText(filePath, contents);
            logger.Debug("Wrote to: " + filePath);
        }

        public string GetCurrentDirectory()
        {
            return Directory.GetCurrentDirectory();
        }

        public void WriteAllText(string filePath, string contents, System.Text.Encoding encoding)
        {
            logger.Debug($"Writing to: {filePath} with encoding: {encoding}");
            EnsurePathSafety(filePath);
            File.WriteAllText(filePath, contents, encoding);
            logger.Debug($"Wrote to: {filePath} with encoding: {encoding}");
        }

        public void WriteAllLines(string filePath, string[] lines)
        {
            logger.Debug("Writing to: " + filePath);
            EnsurePathSafety(filePath);
            File.WriteAllLines(filePath, lines);
            logger.Debug("Wrote to: " + filePath);
        }

        public void WriteAllBytes(string filePath, byte[] bytes)
        {
            logger.Debug("Writing to: " + filePath);
            EnsurePathSafety(filePath);
            File.WriteAllBytes(filePath, bytes);
            logger.Debug("Wrote to: " + filePath);
        }

        public void WriteAllBytes(string filePath, byte[] bytes, bool flushToDisk)
        {
            logger.Debug("Writing to: " + filePath);
            EnsurePathSafety(filePath);
            // FileMode.Create truncates an existing file or makes a new one; a missing parent
            // folder makes this throw rather than being created.
            using (var fileStream = new FileStream(filePath, FileMode.Create))
            {
                fileStream.Write(bytes, 0, bytes.Length);
                if (flushToDisk)
                {
                    // Flush(true) also pushes the operating system's buffers to the storage device
                    // before the method returns; without it, disposing the stream only hands the
                    // bytes to the OS cache.
                    fileStream.Flush(true);
                }

                logger.Debug("Wrote to: " + filePath);
            }
        }

        public bool DirectoryExists(string path)
        {
            return Directory.Exists(path);
        }

        public bool IsDirectoryEmpty(string path)
        {
            // EnumerateFileSystemEntries is lazy and Any stops at the first entry, so a large
            // folder costs one read; a missing folder throws instead of reporting empty.
            return !Directory.EnumerateFileSystemEntries(path).Any();
        }

        public bool IsNetworkDirectory(string path)
        {
            var root = Path.GetPathRoot(path);
            if (string.IsNullOrEmpty(root))
            {
                return false;
            }

            // Examples: \\server\share\a has root \\server\share and returns true here, C:\a has
            // root C:\ and its drive type decides, and a relative path such as a\b has an empty
            // root and returned false above.
            if (root.StartsWith(@"\\", StringComparison.Ordinal))
            {
                return true;
            }

            var driveInfo = new DriveInfo(root);
            return driveInfo.DriveType == DriveType.Network;
        }

        public bool FileExists(string filePath)
        {
            return File.Exists(filePath);
        }

        public DateTime GetLastWriteTimeUtc(string filePath)
        {
            return File.GetLastWriteTimeUtc(filePath);
        }

        public void CreateDirectory(string path)
        {
            logger.Debug("Creating directory: " + path);
            EnsurePathSafety(path);
            // Directory.CreateDirectory also creates missing parents and does nothing when the
            // folder already exists, which CopyDirectory relies on when several threads create the
            // same folder.
            Directory.CreateDirectory(path);
            logger.Debug("Created directory: " + path);
        }

        public string[] GetDirectories(string path)
        {
            return Directory.GetDirectories(path);
        }

        public string[] GetDirectories(string path, string searchPattern)
        {
            return Directory.GetDirectories(path, searchPattern);
        }

        public string[] GetFilesInDirectory(string path, string searchPattern, SearchOption searchOption)
        {
            return Directory.GetFiles(path, searchPattern, searchOption);
        }

        public string ToRelativePath(string file, string directory)
        {
            return PathUtil.ToRelativePath(file, directory);
        }

        public System.Collections.Generic.IEnumerable<string> EnumerateFilesInDirectory(string path, string searchPattern, SearchOption searchOption)
        {
            // Results come lazily, so access errors deep in the tree can surface while the caller
            // iterates rather than at this call.
            return Directory.EnumerateFiles(path, searchPattern, searchOption);
        }

        public System.Collections.Generic.IEnumerable<string> EnumerateDirectoriesInDirectory(string path, string searchPattern, SearchOption searchOption)
        {
            return Directory.EnumerateDirectories(path, searchPattern, searchOption);
        }

        public void DeleteFile(string filePath)
        {
            logger.Debug("Deleting file: " + filePath);
            EnsurePathSafety(filePath);
            // DeleteFileSystemInfo returns early for a missing path, so deleting a file that isn't
            // there is a no-op.
            DeleteFileSystemInfo(new FileInfo(filePath));
            logger.Debug("Deleted file: " + filePath);
        }

        public void DeleteDirectory(string path)
        {
            logger.Debug("Deleting directory: " + path);
            EnsurePathSafety(path);
            DeleteFileSystemInfo(new DirectoryInfo(path));
            logger.Debug("Deleted directory: " + path);
        }

        public void CleanDirectory(string path)
        {
            logger.Debug("Deleting directory content: " + path);
            EnsurePathSafety(path);
            var directory = new DirectoryInfo(path);
            if (!directory.Exists)
            {
                logger.Debug("Directory doesn't exists: " + path);
                return;
            }

            // Only the contents go and the folder itself stays: files first, then each subfolder
            // with everything under it through the recursive helper.
            foreach (var file in directory.GetFiles())
            {
                DeleteFileSystemInfo(file);
            }

            foreach (var subDir in directory.GetDirectories())
            {
                DeleteFileSystemInfo(subDir);
            }

            logger.Debug("Deleted directory content: " + path);
        }

        public void DeleteAllFilesInDirectory(string path)
        {
            logger.Debug("Deleting all files in directory: " + path);
            EnsurePathSafety(path);
            var directory = new DirectoryInfo(path);
            if (!directory.Exists)
            {
                logger.Debug("Directory does not exist: " + path);
                return;
            }

            // Top-level files only; subfolders and the files inside them are left in place.
            foreach (var file in directory.GetFiles())
            {
                DeleteFileSystemInfo(file);
            }

            logger.Debug("Deleted all files in directory: " + path);
        }

        public Stream OpenFileForReading(string filePath)
        {
            logger.Debug("Opening for reading: " + filePath);
            EnsurePathSafety(filePath);
            // The caller owns the returned stream and must dispose it to release the file.
            var result = File.OpenRead(filePath);
            logger.Debug("Opened for reading: " + filePath);
            return result;
        }

        public Stream OpenNewFileForWriting(string filePath)
        {
            logger.Debug("Opening new stream for writing: " + filePath);
            if (filePath.Length >= MAX_PATH_LENGTH)
            {
                throw new PathTooLongException();
            }

            EnsurePathSafety(filePath);
            // FileMode.Create truncates an existing file to zero length before the caller writes.
            var result = new FileStream(filePath, FileMode.Create);
            logger.Debug("Opened new stream for writing: " + filePath);
            return result;
        }

        public StreamWriter OpenNewTextFileForWriting(string filePath)
        {
            logger.Debug("Opening stream for writing: " + filePath);
            if (filePath.Length >= MAX_PATH_LENGTH)
            {
                throw new PathTooLongException();
            }

            EnsurePathSafety(filePath);
            // append false overwrites any existing file, and StreamWriter writes UTF-8 without a
            // byte order mark by default.
            var result = new StreamWriter(filePath, false);
            logger.Debug("Opened stream for writing: " + filePath);
            return result;
        }

        public void CopyFile(string sourceFilePath, string destinationFilePath)
        {
            logger.Debug("Copying file: " + sourceFilePath + " - to: " + destinationFilePath);
            EnsurePathSafety(sourceFilePath);
            EnsurePathSafety(destinationFilePath);
            // overwrite is true, so an existing destination file is replaced.
            File.Copy(sourceFilePath, destinationFilePath, true);
            logger.Debug("Copied file: " + sourceFilePath + " - to: " + destinationFilePath);
        }

        public void CopyDirectory(string sourceDir, string destinationDir, Func<string, bool> filter = null)
        {
            // Both paths get a trailing separator so Replace swaps a whole folder prefix: copying
            // C:\a to D:\b turns C:\a\x\f.txt into D:\b\x\f.txt.
            sourceDir = sourceDir.EnsureEndsWith(Path.DirectorySeparatorChar.ToString());
            destinationDir = destinationDir.EnsureEndsWith(Path.DirectorySeparatorChar.ToString());
            logger.Debug("Copying directory: " + sourceDir + " - to: " + destinationDir);
            EnsurePathSafety(sourceDir);
            EnsurePathSafety(destinationDir);
            // Files are copied in parallel in no set order. Only files are enumerated, so empty
            // subfolders are not recreated. The filter receives each full source path, and a null
            // filter copies everything. An exception in any worker surfaces from ForAll as an
            // AggregateException.
            GetFilesInDirectory(sourceDir, "*", SearchOption.AllDirectories)
                .AsParallel()
                .Where(file => filter?.Invoke(file) ?? true)
                .ForAll(originalFile =>
                {
                    var copiedFile = originalFile.Replace(sourceDir, destinationDir);
                    // Each file makes sure its destination folder exists first; several threads
                    // may do this for the same folder at once.
                    CreateDirectory(ObjectUtil.ThrowIfNull(Path.GetDirectoryName(copiedFile)));
                    CopyFile(originalFile, copiedFile);
                });
            logger.Debug("Copied directory: " + sourceDir + " - to: " + destinationDir);
        }

        public void MoveFile(string sourceFilePath, string destinationFilePath, bool overwrite = false)
        {
            logger.Debug("Moving file: " + sourceFilePath + " - to: " + destinationFilePath);
            EnsurePathSafety(sourceFilePath);
            EnsurePathSafety(destinationFilePath);
            // With overwrite false, an existing destination makes File.Move throw (net48's
            // File.Move has no overwrite flag: the destination is deleted first).
            if (overwrite && File.Exists(destinationFilePath))
            {
                // Delete and move are two separate steps: if File.Move then throws, the old
                // destination file is already gone.
                File.Delete(destinationFilePath);
            }
            File.Move(sourceFilePath, destinationFilePath);
            logger.Debug("Moved file: " + sourceFilePath + " - to: " + destinationFilePath);
        }

        public void MoveDirectory(string sourcePath, string destinationPath)
        {
            logger.Debug("Moving directory: " + sourcePath + " - to: " + destinationPath);
            EnsurePathSafety(sourcePath);
            EnsurePathSafety(destinationPath);
            // Directory.Move throws IOException when the destination exists or lies on another
            // volume.
            Directory.Move(sourcePath, destinationPath);
            logger.Debug("Moved directory: " + sourcePath + " - to: " + destinationPath);
        }

        public void CreateEmptyFile(string filePath)
        {
            logger.Debug("Creating empty file: " + filePath);
            EnsurePathSafety(filePath);
            var directoryPath = Path.GetDirectoryName(filePath);
            // A missing parent folder is created first, along with its own missing parents.
            if (!DirectoryExists(directoryPath))
            {
                CreateDirectory(directoryPath);
            }

            // FileMode.CreateNew throws IOException when the file already exists, so an existing
            // file is never truncated; the using block closes the handle at once.
            using (File.Open(filePath, FileMode.CreateNew))
            {
                // doing nothing, just creating the file
            }

            logger.Debug("Created empty file: " + filePath);
        }

        public long GetFileLength(string filePath)
        {
            // FileInfo.Length is in bytes and throws FileNotFoundException for a missing file.
            return new FileInfo(filePath).Length;
        }

        public void DeleteDirectoryIfEmpty(string path, bool recursive)
        {
            // Here recursive means walking up through parents, not down into children; the
            // non-recursive form removes only path itself, and only when empty.
            if (!recursive)
            {
                TryDeleteDirectoryIfEmpty(path);
                return;
            }

            // Example: for a\b\c where c is empty and b holds only c, c is removed, then b, then a
            // is checked, and the walk stops at the first folder still holding anything.
            DeleteEmptyDirectoriesRecursively(path);
        }

        private void DeleteEmptyDirectoriesRecursively(string path)
        {
            // The loop ends at the drive root, where Parent is null, at a folder that no longer
            // exists, or when a delete is skipped or fails.
            for (var directory = new DirectoryInfo(path); directory != null && directory.Exists; directory = directory.Parent)
            {
                if (!TryDeleteDirectoryIfEmpty(directory.FullName))
                {
                    break;
                }
            }
        }

        private bool TryDeleteDirectoryIfEmpty(string directoryPath)
        {
            // IsDirectoryEmpty runs outside the try, so a missing folder throws to the caller
            // instead of returning false.
            if (!IsDirectoryEmpty(directoryPath))
            {
                return false;
            }

            try
            {
                // Any exception from DeleteDirectory, including one from EnsurePathSafety, is
                // logged and turned into false, which stops the upward walk.
                DeleteDirectory(directoryPath);
                return true;
            }
            catch (Exception exception)
            {
                logger.Error("Failed to delete the folder: " + directoryPath, exception);
                return false;
            }
        }

        private void DeleteFileSystemInfo(FileSystemInfo fileSystemInfo)
        {
            // Returning early here makes DeleteFile and DeleteDirectory no-ops for missing
            // targets.
            if (!fileSystemInfo.Exists)
            {
                return;
            }

            logger.Debug("Deleting: " + fileSystemInfo.FullName);

            // The reparse flag is read before the next line overwrites the attributes. Resetting
            // to Normal clears ReadOnly and similar flags that would make Delete throw.
            var isReparsePoint = (fileSystemInfo.Attributes & FileAttributes.ReparsePoint) != 0;
            fileSystemInfo.Attributes = FileAttributes.Normal;
            // A directory is emptied depth first because DirectoryInfo.Delete() without arguments
            // removes only an empty folder. A link or junction is not entered, so only the link
            // goes and its target's contents survive.
            if (fileSystemInfo is DirectoryInfo directoryInfo && !isReparsePoint)
            {
                foreach (var file in directoryInfo.GetFileSystemInfos())
                {
                    DeleteFileSystemInfo(file);
                }
            }

            fileSystemInfo.Delete();
            logger.Debug("Deleted: " + fileSystemInfo.FullName);
        }

        public static bool IsSymbolicLink(string path)
        {
            // A missing path returns false instead of letting GetAttributes throw; any reparse
            // point counts, so junctions also return true.
            if (!File.Exists(path) && !Directory.Exists(path))
            {
                return false;
            }

            return (File.GetAttributes(path) & FileAttributes.ReparsePoint) != 0;
        }

        public static string GetTargetPath(string path)
        {
            if (IsSymbolicLink(path))
            {
                // net48 has no FileInfo.LinkTarget: the final path the system resolves the link to
                // is asked for instead (null when it can't be had).
                return FinalPathOfLink(path);
            }

            // Paths that aren't reparse points, including missing ones, come back unchanged.
            return path;
        }

        /// <summary>
        /// Without the open-reparse-point flag, CreateFile follows the link, so the name read back
        /// belongs to the target. FileMode.Open works as the disposition because its value matches
        /// OPEN_EXISTING.
        /// </summary>
        private static string FinalPathOfLink(string path)
        {
            // FILE_FLAG_BACKUP_SEMANTICS opens directories too; no access rights are needed.
            using (var handle = CreateFile(path, 0, FileShare.ReadWrite | FileShare.Delete, IntPtr.Zero, FileMode.Open, 0x02000000, IntPtr.Zero))
            {
                // An invalid handle means CreateFile failed, for example on a dangling link or
                // denied access, and the caller gets null.
                if (handle.IsInvalid)
                {
                    return null;
                }

                var buffer = new System.Text.StringBuilder(1024);
                // Flags 0 asks for the normalized path with a drive letter. On success the return
                // value is the length without the terminating null. If the buffer is too small it
                // is the size needed, so a target of 1024 characters or more yields null.
                var length = GetFinalPathNameByHandle(handle, buffer, buffer.Capacity, 0);
                if (length == 0 || length >= buffer.Capacity)
                {
                    return null;
                }

                var target = buffer.ToString();
                // The UNC check must come first because \\?\UNC\ also starts with \\?\. Examples:
                // \\?\C:\data\x becomes C:\data\x, and \\?\UNC\srv\share\x becomes \\srv\share\x.
                return target.StartsWith(@"\\?\UNC\") ? @"\\" + target.Substring(8)
                    : target.StartsWith(@"\\?\") ? target.Substring(4)
                    : target;
            }
        }

        [System.Runtime.InteropServices.DllImport("kernel32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true)]
        private static extern Microsoft.Win32.SafeHandles.SafeFileHandle CreateFile(string fileName, uint desiredAccess, FileShare shareMode, IntPtr securityAttributes, FileMode creationDisposition, uint flagsAndAttributes, IntPtr templateFile);

        [System.Runtime.InteropServices.DllImport("kernel32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true)]
        private static extern int GetFinalPathNameByHandle(Microsoft.Win32.SafeHandles.SafeFileHandle file, System.Text.StringBuilder filePath, int filePathLength, int flags);

        public static bool IsDirectory(string path)
        {
            // File.GetAttributes throws for a missing path, so callers need to check existence
            // first.
            return (File.GetAttributes(path) & FileAttributes.Directory) != 0;
        }
    }
}
