using System;
using System.IO;

namespace Zenranix.Modeler.Utility;

/// <summary>
/// Provides default allowed paths for operating system-specific common folders.
/// </summary>
[Service]
public class FileSystemDefaultAllowedPathProvider : IFileSystemDefaultAllowedPathProvider
{
    /// <summary>
    /// FileSystem's constructor skips folders that don't exist on this machine, so every entry here
    /// is returned unconditionally.
    /// </summary>
    public string[] GetDefaultAllowedPaths()
    {
        return
        [
            // Current User's Documents folder
            // On Windows, typically: C:\Users\{Username}\Documents
            Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),

            // Current user's Local Application Data folder
            // On Windows, typically: C:\Users\{Username}\AppData\Local
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),

            // System-wide temporary folder
            // On Windows, typically: C:\Users\{Username}\AppData\Local\Temp
            // On macOS, typically: /var/folders/...
            Path.GetTempPath()
        ];
    }
}
