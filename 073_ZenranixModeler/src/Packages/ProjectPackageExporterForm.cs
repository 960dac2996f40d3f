/*
 * Describes the Export App Package dialog: a destination path with a browse button, an errors
 * warning, and a data snapshot choice when the project uses the built-in database. The four flags
 * passed in only decide which controls appear and which snapshot options are disabled. The user's
 * choices come back through PackageFilePath and DataSnapshotType after OK. OnOKPressed adds an
 * overwrite confirmation when the chosen file already exists.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Packages
{
    [SuppressMessage("ReSharper", "FieldCanBeMadeReadOnly.Local", Justification = "Eto injects in these fields, the compiler thinks they are never assigned")]
    internal class ProjectPackageExporterForm : DefaultFormSpec
    {
        /// <summary>
        /// These flags are fixed at construction, and the dialog does not re-check them while it is
        /// open.
        /// </summary>
        private readonly bool projectHasErrors;
        private readonly bool hasHsqldb;
        private readonly bool hsqldbExists;
        private readonly bool snapshotExists;

        public ProjectPackageExporterForm(
            string suggestedPackageFilePath,
            bool projectHasErrors,
            bool hasHsqldb,
            bool hsqldbExists,
            bool snapshotExists)
        {
            this.PackageFilePath = suggestedPackageFilePath;
            this.projectHasErrors = projectHasErrors;
            this.hasHsqldb = hasHsqldb;
            this.hsqldbExists = hsqldbExists;
            this.snapshotExists = snapshotExists;

            // None is the default, so a project whose active configuration does not use the
            // built-in database exports no data.
            this.DataSnapshotType = DataSnapshotType.None;
        }

        public DataSnapshotType DataSnapshotType { get; private set; }
        public string PackageFilePath { get; private set; }

        public override string Title => "Export App Package";

        public override string HelpPageName => "export-project-package-dialog";

        public override string OkButtonCaption => "Export";

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            // The Warning box is always added, but it stays empty unless the project has errors.
            var warningGroup = grp.AddGroupBox("Warning");
            if (projectHasErrors)
            {
                AddWarning(warningGroup, "The app contains errors. You are recommended to solve these errors before exporting.");
            }

            var destinationGroup = grp.AddGroupBox("Destination");
            // The text box is bound both ways to PackageFilePath, so a typed path and a browsed
            // path end up in the same property.
            destinationGroup
                .AddTextBoxAndButton(
                    "Package destination",
                    "Browse...",
                    this.BrowsePackageFilePath,
                    true,
                    false)
                .Get(() => PackageFilePath)
                .Set(v => PackageFilePath = v);

            // The data export controls only appear when the active configuration uses the built-in
            // database.
            if (hasHsqldb)
            {
                var dataGroup = grp.AddGroupBox("Export Data");
                dataGroup.AddLabel("Do you want to export the built-in deployment database and uploaded files as well?");
                // Each option is disabled when its source is missing: Existing needs a snapshot,
                // and New needs the database directory.
                var disabledOptions = new List<DataSnapshotType>();
                if (!snapshotExists)
                {
                    disabledOptions.Add(DataSnapshotType.Existing);
                }

                if (!hsqldbExists)
                {
                    disabledOptions.Add(DataSnapshotType.New);
                }

                dataGroup
                    .AddRadioButtonsEnum<DataSnapshotType>(
                        "Export database",
                        true,
                        disabledOptions)
                    .Get(() => DataSnapshotType)
                    .Set(v => DataSnapshotType = v)
                    .ShowLabel(false);

                // Each disabled option gets a label that says why and how to make it available.
                if (!snapshotExists)
                {
                    dataGroup.AddLabel("An existing snapshot cannot be included, because it does not exist. Select 'Version Control' > 'Add Snapshot of Data' from the menu to create it.");
                }

                if (!hsqldbExists)
                {
                    dataGroup.AddLabel("A new snapshot cannot be included, because the built-in deployment database has not been created yet. Run your app locally to create it.");
                }
            }
        }

        private void BrowsePackageFilePath()
        {
            const string fileFilters = "Zenranix Packages (*.mpk)|*.mpk";
            var file = Dialogs.SaveFile("Export App Package", fileFilters, PackageFilePath);
            // A null result keeps the current path.
            if (file != null)
            {
                PackageFilePath = file;
            }
        }

        /// <summary>
        /// Lays the warning out as a row with two columns: a fixed 20-wide icon column and a label
        /// column that takes the remaining width.
        /// </summary>
        private static void AddWarning(IGroup grp, string warning)
        {
            var table = grp.AddTable();

            // Icon
            table
                .AddColumn(ColumnWidth.Absolute(20))
                .AddIcon(EtoIcons.Warning);

            // Label
            table
                .AddColumn(ColumnWidth.AutoExpand)
                .AddLabel(warning);
        }

        public override bool OnOKPressed()
        {
            // Base validation has to pass before the overwrite check runs.
            var okPressed = base.OnOKPressed();
            if (!okPressed)
            {
                return false;
            }

            // A path that does not exist yet needs no confirmation.
            if (!File.Exists(PackageFilePath))
            {
                return true;
            }

            // The answer to the overwrite question decides whether OK goes through.
            return Dialogs.AskConfirmation($"The file '{PackageFilePath}' already exists. Do you want to overwrite it?");
        }
    }
}
