namespace Zenranix.Modeler.Utility.Processes
{
    /// <summary>
    /// The names callers give the members of <see cref="IProcessRunner"/> under another wording.
    /// </summary>
    public static class ProcessRunnerUtil
    {
        /// <summary>
        /// Opens the directory in the file manager (Windows Explorer on Windows).
        /// </summary>
        public static void OpenFolderInWindowsExplorer(this IProcessRunner processRunner, string path) => processRunner.OpenFolderInFileManager(path);

        /// <summary>
        /// Shows the file, selected, in the file manager (Windows Explorer on Windows).
        /// </summary>
        public static void ShowFileInWindowsExplorer(this IProcessRunner processRunner, string filePath) => processRunner.ShowFileInFileManager(filePath);
    }
}
