/*
 * Drives interactive module export. Checks run first, in this order: all documents saved, no
 * missing files, and a warning if the module uses other modules. AskAndExportFiles then lets the
 * user pick extra dependency files, while Export takes them as given. A save dialog picks the
 * target, and the export runs with progress reporting. A protected package is chosen only when the
 * hidden enable-protected-modules option was given and the module asks to be exported protected.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Dependencies;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Packages
{
    [Service]
    public class ModulePackageExporterUI : IModulePackageExporterUI
    {
        private readonly IDependencyCandidateFinder dependencyCandidateFinder;
        private readonly IDialogs dialogs;
        private readonly IDocumentManager documentManager;
        private readonly IMissingPackageFilesFinder missingFilesFinder;
        private readonly IModulePackageExporter modulePackageExporter;
        private readonly IUsageFinder usageFinder;
        private readonly bool protectedModulesEnabled;

        public ModulePackageExporterUI(
            IDependencyCandidateFinder dependencyCandidateFinder,
            IDocumentManager documentManager,
            IDialogs dialogs,
            IMissingPackageFilesFinder missingFilesFinder,
            IModulePackageExporter modulePackageExporter,
            IUsageFinder usageFinder,
            IOptionProvider optionProvider)
        {
            this.dependencyCandidateFinder = dependencyCandidateFinder;
            this.documentManager = documentManager;
            this.dialogs = dialogs;
            this.missingFilesFinder = missingFilesFinder;
            this.modulePackageExporter = modulePackageExporter;
            this.usageFinder = usageFinder;
            // The option is read once at construction, so later option changes do not affect this
            // instance.
            this.protectedModulesEnabled = optionProvider.Options.IsOptionSpecified<EnableProtectedModules>();
        }

        public void AskAndExportFiles(IModule module, string saveDialogTitle)
        {
            // Any failed check ends the export without further messages from this method.
            if (!this.PerformConsistencyChecks(module))
            {
                return;
            }

            var extraFilesResult = this.AskAboutExtraFiles(module);
            // Failure here means the user dismissed the dependency selection form. Having no
            // candidate files counts as success with an empty list.
            if (extraFilesResult.Failed)
            {
                return;
            }

            ExportFiles(module, saveDialogTitle, extraFilesResult.Value);
        }

        /// <summary>
        /// As AskAndExportFiles, with the extra files given instead of asked for.
        /// </summary>
        public void Export(IModule module, string saveDialogTitle, IEnumerable<string> extraFiles)
        {
            if (this.PerformConsistencyChecks(module))
            {
                ExportFiles(module, saveDialogTitle, extraFiles);
            }
        }

        private void ExportFiles(IModule module, string saveDialogTitle, IEnumerable<string> extraFiles)
        {
            // Both conditions are needed, so without the option every module is exported as a
            // plain package.
            bool protect = protectedModulesEnabled && module.ShouldExportAsProtectedModule();

            // default file name
            string defaultFileName = protect
                ? module.Name + ".mxmod"
                : module.Name + ".mpk";

            // For a module named "Sales", a protected export suggests "Sales.mxmod" with the
            // protected filter, and a plain one suggests "Sales.mpk".
            string filter = protect ? protectedPackageFilter : packageFilter;

            string packageFile = this.dialogs.SaveFile(saveDialogTitle, filter, defaultFileName);

            // A null path means the save dialog was cancelled, so nothing is exported.
            if (packageFile == null)
            {
                return;
            }

            UIFramework.Progress.ProgressUtil.Do(true, false, info =>
            {
                info.ReportMessage("Exporting module...");
                this.modulePackageExporter.Export(module, extraFiles, packageFile, info);
            });
        }

        // returns true if checks pass, false if not.
        private bool PerformConsistencyChecks(IModule module)
        {
            // The checks short-circuit in order, so unsaved documents stop the export before the
            // missing-files check or the usage warning runs.
            if (!this.documentManager.EnsureAllDocumentsSaved())
            {
                return false;
            }

            if (!this.missingFilesFinder.CheckForMissingFiles(module))
            {
                return false;
            }

            return this.CheckReferencesToOtherModules(module);
        }

        private bool CheckReferencesToOtherModules(IModule module)
        {
            // A module with no external usages passes without any prompt.
            if (!module.FindExternalUsages().Any())
            {
                return true;
            }

            var continueAnswer = this.dialogs.AskWarning("It is recommended to remove all usages of other modules before export to prevent errors when the module is imported to a different project.\r\n\r\nAre you sure you want to continue exporting this module?", new Internationalization.LocalizableString[] { "Continue exporting", "Find usages", "Cancel" }, "Cancel");
            // Answers are matched by button caption. Only "Continue exporting" proceeds. "Find
            // usages" starts a usage search and cancels the export, and Cancel or any other answer
            // also cancels.
            switch (continueAnswer)
            {
                case "Continue exporting":
                    return true;
                case "Find usages":
                    this.usageFinder.FindExternalUsages(module);
                    return false;
                default:
                    return false;
            }
        }

        private Result<IEnumerable<string>> AskAboutExtraFiles(IModule module)
        {
            var fileList = this.dependencyCandidateFinder.GetDependencyCandidates(module).ToList();
            if (!fileList.Any())
            {
                // The empty list converts to a successful result, so export proceeds without
                // showing the form.
                return new List<string>();
            }

            var selectExtraFilesform = new SelectDependenciesForm(fileList);
            if (!selectExtraFilesform.ShowDialog())
            {
                // A closed or cancelled selection form aborts the whole export.
                return Result.Failure<IEnumerable<string>>("The user ignored extra dependencies");
            }

            return selectExtraFilesform.SelectedFiles;
        }
    
        /// <summary>
        /// Each filter uses the file dialog form "description|pattern".
        /// </summary>
        static readonly string packageFilter = "Zenranix Packages (*.mpk)|*.mpk";
        static readonly string protectedPackageFilter = "Zenranix Protected Packages (*.mxmod)|*.mxmod";
    }
}
