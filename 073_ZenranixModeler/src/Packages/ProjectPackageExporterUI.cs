/*
 * Drives app package export from the user's side. It makes sure all documents are saved, gathers
 * facts about the project for the export dialog, shows the dialog, and on OK runs the exporter
 * inside a progress dialog. Each early return ends the export without a message: documents not
 * saved, the dialog cancelled, or a destination without a usable directory. The dialog object is
 * kept after it closes because its PackageFilePath and DataSnapshotType carry the user's choices
 * into the export.
 */
using System;
using System.IO;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl;

namespace Zenranix.Modeler.Packages
{
    [Service]
    internal class ProjectPackageExporterUI : IProjectPackageExporterUI
    {
        private readonly IDocumentManager documentManager;
        private readonly IBackgroundCheckerUI backgroundCheckerUI;
        private readonly IFileSystem fileSystem;
        private readonly IProjectPackageExporter projectPackageExporter;
        private readonly IProgressDialog progressDialog;
        private readonly IRevSnapshotter revSnapshotter;

        public ProjectPackageExporterUI(
            [NotNull] IDocumentManager documentManager,
            [NotNull] IBackgroundCheckerUI backgroundCheckerUI,
            [NotNull] IFileSystem fileSystem,
            [NotNull] IProjectPackageExporter projectPackageExporter,
            [NotNull] IProgressDialog progressDialog,
            [NotNull] IRevSnapshotter revSnapshotter)
        {
            // Every dependency is checked at construction, so a missing one fails there and not
            // during an export.
            this.documentManager = documentManager ?? throw new ArgumentNullException(nameof(documentManager));
            this.backgroundCheckerUI = backgroundCheckerUI ?? throw new ArgumentNullException(nameof(backgroundCheckerUI));
            this.fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
            this.projectPackageExporter = projectPackageExporter ?? throw new ArgumentNullException(nameof(projectPackageExporter));
            this.progressDialog = progressDialog ?? throw new ArgumentNullException(nameof(progressDialog));
            this.revSnapshotter = revSnapshotter ?? throw new ArgumentNullException(nameof(revSnapshotter));
        }

        public void Export(IProject project)
        {
            var allDocumentsSaved = this.documentManager.EnsureAllDocumentsSaved();
            if (!allDocumentsSaved)
            {
                // User cancelled
                return;
            }

            var suggestedPackageFilePath = GetSuggestedPackageFilePath(project);

            // These checks run once before the dialog opens, and the dialog shows their results as
            // fixed flags.
            var projectHasErrors = ProjectHasErrors();
            var hasHsqldb = HasHsqldb(project);
            var hsqldbExists = HsqldbExists(project);
            var exportForm = new ProjectPackageExporterForm(
                suggestedPackageFilePath,
                projectHasErrors,
                hasHsqldb,
                hsqldbExists,
                this.revSnapshotter.SnapshotExists(project));
            // If the dialog is not confirmed, the export ends without changes.
            var okPressed = DialogUtils.ShowEtoDialog(exportForm);
            if (!okPressed)
            {
                return;
            }

            var packageFilePath = exportForm.PackageFilePath;
            // A cleared path field aborts the export.
            if (string.IsNullOrWhiteSpace(packageFilePath))
            {
                return;
            }

            // A path without a directory part, such as a bare file name, gives an empty directory
            // and also aborts.
            var packagePath = Path.GetDirectoryName(packageFilePath);
            if (string.IsNullOrWhiteSpace(packagePath))
            {
                return;
            }

            // The snapshot choice is read from the form after it closes.
            this.progressDialog.Do(
                true,
                false,
                info =>
                {
                    info.ReportMessage("Exporting app...");
                    // The exporter receives the same progress info, so its own reports appear in
                    // the same dialog.
                    this.projectPackageExporter.Export(
                        project,
                        packageFilePath,
                        exportForm.DataSnapshotType,
                        info);
                });
        }

        private bool ProjectHasErrors()
        {
            // Runs a fresh background check and reduces it to a yes/no for the dialog warning.
            var bgCheckResult = this.backgroundCheckerUI.Check();
            return bgCheckResult.HasErrors;
        }

        private static bool HasHsqldb(IProject project)
        {
            // Only the active configuration is considered.
            var conf = project.Settings.ConfigurationSettings.ActiveConfiguration;
            return conf.DatabaseType == DatabaseType.Hsqldb;
        }

        private bool HsqldbExists(IProject project)
        {
            var conf = project.Settings.ConfigurationSettings.ActiveConfiguration;
            var hsqldbDir = project.HsqldbDir;
            // The database counts as created when a folder named after the active configuration's
            // database exists under HsqldbDir; e.g. the name "default" is looked up as
            // HsqldbDir/default.
            return this.fileSystem.DirectoryExists(Path.Combine(hsqldbDir, conf.DatabaseName));
        }

        private string GetSuggestedPackageFilePath(IProject project)
        {
            // The suggestion starts from the project name with invalid characters replaced, plus
            // the .mpk extension, in the project's packages folder.
            var suggestedPackageName = NameUtil.ReplaceInvalidChars(project.Name) + ".mpk";
            var suggestedPackageFilePath = Path.Combine(project.PackagesDir, suggestedPackageName);

            // Numbering starts at 2 and goes up until a free name is found: with App.mpk and
            // App_2.mpk present, the suggestion is App_3.mpk.
            var i = 2;
            while (this.fileSystem.FileExists(suggestedPackageFilePath))
            {
                suggestedPackageName = $"{NameUtil.ReplaceInvalidChars(project.Name)}_{i++}.{"mpk"}";
                suggestedPackageFilePath = Path.Combine(project.PackagesDir, suggestedPackageName);
            }

            return suggestedPackageFilePath;
        }
    }
}
