using Zenranix.Common;
using Zenranix.Common.Util;

namespace Zenranix.Modeler.Utility;

public static class PathUtil
{
    /// <summary>
    /// The path, relative to the rootpath given. This method is case insensitive to support Windows file systems.
    /// </summary>
    public static string ToRelativePath(this string path, string rootPath)
    {
        // The trailing separator stops a sibling such as "/a/bc" from matching root "/a/b" by
        // prefix.
        rootPath = Path.GetFullPath(rootPath.EnsurePrivateVarFolder()).EnsureEndsWith(Path.DirectorySeparatorChar.ToString());
        path = Path.GetFullPath(path.EnsurePrivateVarFolder());

        // Both sides are normalised the same way before the check, so it sees exactly the strings
        // compared below.
        Validate.Precondition(IsInRootPath(path, rootPath), "path is not in rootPath");

        // Strip root path directory from path
        if (string.Equals(path + Path.DirectorySeparatorChar, rootPath, StringComparison.InvariantCultureIgnoreCase))
        {
            return "";
        }

        // Example: root "/a/b/" and path "/a/b/c/d" give "c/d", with the platform separator kept.
        return path.Substring(rootPath.Length);
    }

    /// <summary>
    /// Path.GetRelativePath, which net48 lacks: the path from the directory relativeTo to path
    /// (both made full first), or path itself when none exists (another drive).
    /// </summary>
    public static string GetRelativePath(string relativeTo, string path)
    {
        var fullBase = Path.GetFullPath(relativeTo);
        var baseUri = new Uri(fullBase.EndsWith(Path.DirectorySeparatorChar.ToString()) ? fullBase : fullBase + Path.DirectorySeparatorChar);
        var relativeUri = baseUri.MakeRelativeUri(new Uri(Path.GetFullPath(path)));
        if (relativeUri.IsAbsoluteUri)
        {
            return path;
        }
        var relative = Uri.UnescapeDataString(relativeUri.ToString()).Replace('/', Path.DirectorySeparatorChar);
        return relative.Length == 0 ? "." : relative.TrimEnd(Path.DirectorySeparatorChar);
    }

    public static bool IsInRootPath(string path, string rootPath)
    {
        rootPath = Path.GetFullPath(rootPath.EnsurePrivateVarFolder()).EnsureEndsWith(Path.DirectorySeparatorChar.ToString());
        path = Path.GetFullPath(path.EnsurePrivateVarFolder());

        // Comparison ignores case on every platform, including case-sensitive file systems.
        return string.Equals(path + Path.DirectorySeparatorChar, rootPath, StringComparison.InvariantCultureIgnoreCase) || path.StartsWith(rootPath, StringComparison.InvariantCultureIgnoreCase);
    }

    public static string ToUnixStyle(this string path)
    {
        return path.Replace('\\', '/');
    }

    /// <summary>
    /// Returns an absolute path to a file in the system temp folder.
    /// </summary>
    public static string GetTempFileName()
    {
        return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    }

    public static bool IsNetworkPath(string path)
    {
        // On Windows, any path beginning with the separator, for example a UNC "\\server" path,
        // counts as network without checking a drive.
        if (Path.DirectorySeparatorChar == '\\' && path.StartsWith(Path.DirectorySeparatorChar.ToString()))
        {
            return true;
        }

        var driveInfo = GetDriveInfo(path);
        return driveInfo.DriveType == DriveType.Network;
    }

    private static DriveInfo GetDriveInfo(string path)
    {
        // Throws for relative paths, since GetPathRoot returns an empty root for them.
        return new DriveInfo(Path.GetPathRoot(path));
    }

    private static string EnsurePrivateVarFolder(this string path)
    {
        // /var is matched to its /private/var form so both spellings compare equal after
        // GetFullPath. Null passes through unchanged.
        if (path?.StartsWith("/var/") == true)
        {
            return "/private" + path;
        }

        return path;
    }

    public static string[] PlatformIndependentSplit(string filePath)
    {
        // Both separator kinds split and empty pieces are dropped, so "a//b\\c" yields three
        // parts.
        return filePath.Split(new[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries);
    }

    public static bool IsEqual(string pathOne, string pathTwo)
    {
        // Trailing separators are added so that "/a/b" and "/a/b/" compare equal.
        return string.Equals(
            Path.GetFullPath(pathOne.EnsurePrivateVarFolder()).EnsureEndsWith(Path.DirectorySeparatorChar.ToString()),
            Path.GetFullPath(pathTwo.EnsurePrivateVarFolder()).EnsureEndsWith(Path.DirectorySeparatorChar.ToString()),
            StringComparison.InvariantCultureIgnoreCase);
    }
}
