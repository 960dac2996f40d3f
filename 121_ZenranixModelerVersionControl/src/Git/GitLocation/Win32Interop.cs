/*
 * Windows-only binding to shlwapi's PathFindOnPathW, loaded from System32: on success it rewrites
 * the StringBuilder with the file's full path, which needs MAX_PATH capacity.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace Zenranix.Modeler.VersionControl.Git.GitLocation;

[System.Runtime.Versioning.SupportedOSPlatform("windows")]
internal static class Win32Interop
{
    internal const int MAX_PATH = 260;

    [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
    [DllImport("ShlwApi", EntryPoint = "PathFindOnPathW", SetLastError = false, CharSet = CharSet.Unicode, ExactSpelling = true)]
    internal static extern bool PathFindOnPath([In][Out] StringBuilder pszFile, [In] string[] ppszOtherDirs);
}
