using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Zenranix.Modeler.Utility
{
    /// <summary>
    /// Locks a file (the opened app's .mpr) against a second instance: the lock is a file in the
    /// directory ".lock" beside it, kept open for writing by this process while the lock is held
    /// (others can read it) and deleted when released. A lock file no process holds open is left
    /// over from an instance that stopped, and is taken over.
    /// </summary>
    [Service]
    public class FileLocker : IFileLocker
    {
        private const string LockDirName = ".lock";

        private readonly Dictionary<string, FileStream> heldLocks = new Dictionary<string, FileStream>(StringComparer.OrdinalIgnoreCase);

        public bool AcquireLock(string filePath, bool forceLock = false)
        {
            var lockFilePath = GetLockFilePath(filePath);
            lock (heldLocks)
            {
                if (heldLocks.ContainsKey(lockFilePath))
                {
                    return true;
                }

                Directory.CreateDirectory(Path.GetDirectoryName(lockFilePath));
                if (forceLock && File.Exists(lockFilePath))
                {
                    TryDelete(lockFilePath);
                }

                FileStream stream;
                try
                {
                    stream = new FileStream(lockFilePath, FileMode.Create, FileAccess.Write, FileShare.Read);
                }
                catch (IOException)
                {
                    // Another instance holds the lock file open.
                    return false;
                }
                catch (UnauthorizedAccessException)
                {
                    return false;
                }

                var text = string.Join("\n",
                    Environment.MachineName,
                    Environment.UserName,
                    System.Diagnostics.Process.GetCurrentProcess().Id.ToString(CultureInfo.InvariantCulture),
                    DateTime.UtcNow.ToString("o", CultureInfo.InvariantCulture));
                var bytes = Encoding.UTF8.GetBytes(text);
                stream.Write(bytes, 0, bytes.Length);
                stream.Flush();
                heldLocks.Add(lockFilePath, stream);
                return true;
            }
        }

        public void ReleaseLock(string filePath)
        {
            var lockFilePath = GetLockFilePath(filePath);
            lock (heldLocks)
            {
                if (!heldLocks.TryGetValue(lockFilePath, out var stream))
                {
                    return;
                }
                heldLocks.Remove(lockFilePath);
                stream.Dispose();
                TryDelete(lockFilePath);
            }
        }

        public string GetLockFilePath(string filePath)
        {
            var fullPath = Path.GetFullPath(filePath);
            return Path.Combine(GetLockDirPath(Path.GetDirectoryName(fullPath)), Path.GetFileName(fullPath) + ".lock");
        }

        public string GetLockDirPath(string projectDirectory)
        {
            return Path.Combine(projectDirectory, LockDirName);
        }

        /// <summary>
        /// Null when there is no lock file or it can't be read as one.
        /// </summary>
        public LockFileData GetLockFileData(string filePath)
        {
            var lockFilePath = GetLockFilePath(filePath);
            string[] lines;
            try
            {
                using (var stream = new FileStream(lockFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                using (var reader = new StreamReader(stream, Encoding.UTF8))
                {
                    lines = reader.ReadToEnd().Split('\n');
                }
            }
            catch (IOException)
            {
                return null;
            }
            catch (UnauthorizedAccessException)
            {
                return null;
            }

            if (lines.Length < 4
                || !int.TryParse(lines[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out var processId)
                || !DateTime.TryParse(lines[3], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var acquiredAt))
            {
                return null;
            }

            return new LockFileData(lines[0], lines[1], processId, acquiredAt);
        }

        private static void TryDelete(string path)
        {
            try
            {
                File.Delete(path);
            }
            catch (IOException)
            {
                // Held open by another instance: its lock stays.
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }
}
