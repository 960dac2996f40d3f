using Zenranix.Common;
using Generic.DI.Attributes;
using System.Diagnostics;

namespace Zenranix.Modeler.Utility.Processes {
    /// <summary>
    /// A service for running external processes
    /// </summary>
    public interface IProcessRunner : IHasWhitelist {
        /// <summary>
        /// Runs a process with the given <see cref="ProcessInfo"/>
        /// </summary>
        /// <param name="processInfo">The <see cref="ProcessInfo"/> to use</param>
        ProcessResult RunProcessSynchronously (ProcessInfo processInfo);

        /// <summary>
        /// Runs a process with the given <see cref="ProcessInfo"/>
        /// </summary>
        /// <param name="process">The <see cref="Process"/> to use, its ProcessStartInfo might have been initialized already, outside the scope of this directory, using <see cref="CreateProcess" /></param>
        /// <param name="processInfo">The <see cref="ProcessInfo"/> to use</param>
        void RunProcessAsynchronously (Process process, ProcessInfo processInfo);

        /// <summary>
        /// Creates a Process instance with set ProcessStartInfo that can be used to asynchronously run an process.
        /// </summary>
        /// <param name="processInfo">The <see cref="ProcessInfo"/> to use</param>
        /// <returns>Process instance that can be used to asynchronously run a process</returns>
        Process CreateProcess (ProcessInfo processInfo);

        /// <summary>
        /// Checks weather a process is running
        /// </summary>
        /// <param name="process">Process to check</param>
        bool IsProcessRunning (Process process);

        /// <summary>
        /// Opens an URL
        /// </summary>
        void OpenUrl(string url);

		/// <summary>
		/// Opens the specified file with the configured text editor
		/// </summary>
		/// <param name="filePath">Path to the file to open</param>
		void OpenTextFile(string filePath);

        /// <summary>
        /// Opens the specified directory in the file manager
        /// </summary>
        /// <param name="path">Path of the directory to open</param>
        void OpenFolderInFileManager(string path);

        /// <summary>
        /// Shows the given file in a file manager, such that it is selected.
        /// May open multiple instances of a file manager when called repeatedly.
        /// </summary>
        /// <param name="filePath">Path of the file to show</param>
        void ShowFileInFileManager(string filePath);
    }
}
