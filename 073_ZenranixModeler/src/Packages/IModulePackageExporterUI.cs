using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Packages
{
    public interface IModulePackageExporterUI
    {
        /// <summary>
        /// Asks the user which files to include; the title is used for the save dialog.
        /// </summary>
        void AskAndExportFiles(IModule module, string saveDialogTitle);

        /// <summary>
        /// Exports the module with the given extra files (paths relative to the project directory).
        /// </summary>
        void Export(IModule module, string saveDialogTitle, System.Collections.Generic.IEnumerable<string> extraFiles);
    }
}
