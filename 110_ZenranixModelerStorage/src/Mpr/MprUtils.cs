/*
 * Extension helpers that classify a path as an MPR file, a unit file or a name file. Each check
 * ignores case and returns false for null or blank input. A lookup also lists the MPR files
 * directly inside one folder.
 */
using System;
using System.IO;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Storage.Mpr;

public static class MprUtils
{
    public static bool IsMprRelatedFile(this string path) => path.IsMprFile() || path.IsMprUnitFile() || path.IsMprNameFile();

    public static bool IsMprFile(this string path) =>
        !string.IsNullOrWhiteSpace(path) &&
        path.EndsWith(".mpr", StringComparison.OrdinalIgnoreCase);

    public static bool IsMprUnitFile(this string path) =>
        !string.IsNullOrWhiteSpace(path) &&
        path.EndsWith(".mxunit", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Matches on the whole file name, so a file called mprname in any directory qualifies.
    /// </summary>
    public static bool IsMprNameFile(this string path) =>
        !string.IsNullOrWhiteSpace(path) &&
        Path.GetFileName(path)
            .Equals("mprname", StringComparison.OrdinalIgnoreCase);

    public static string[] FindMprFiles(string mprFolder, IFileSystem fileSystem) =>
        fileSystem.GetFilesInDirectory(mprFolder, "*.mpr", SearchOption.TopDirectoryOnly);
}
