/*
 * Exports a software bill of materials for the project that is open. It asks for a target file in
 * a save dialog, runs the generator under a progress display, then shows either the export path or
 * the error message. The folder of the last chosen file is kept in an instance field, so the next
 * dialog starts there with a new timestamped file name.
 */
using System;
using System.IO;
using Zenranix.Governance.Api;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Core.View.Sbom
{
    [Service]
    public class ZenranixAppSbomGeneratorManager : IZenranixAppSbomGeneratorManager
    {
        private readonly IProjectManager projectManager;
        private readonly IDialogs dialogs;
        private readonly IZenranixAppSbomGenerator generator;
        /// <summary>
        /// Holds the folder of the last SBOM file chosen in this instance. It stays null until a
        /// file has been picked once.
        /// </summary>
        private string previouslyChosenPath;

        public ZenranixAppSbomGeneratorManager(IProjectManager projectManager, IDialogs dialogs, IZenranixAppSbomGenerator generator)
        {
            this.projectManager = projectManager;
            this.dialogs = dialogs;
            this.generator = generator;
        }

        public void GenerateAndExportForOpenedProject()
        {
            var project = projectManager.Project;
            // With no open project there is nothing to export, so the call returns without any
            // dialog.
            if (project == null)
            {
                return;
            }

            var defaultSbomName = GetSbomName(project);
            // Before the first save the default is just the file name. After that, the file name
            // is joined to the remembered folder.
            var defaultSbomPath = previouslyChosenPath != null ? Path.Combine(previouslyChosenPath, defaultSbomName) : defaultSbomName;

            var sbomFilePath = dialogs.SaveFile("Please select the file to save the SBOM to", "Cyclone DX JSON (*.json)|*.json", defaultSbomPath);
            if (sbomFilePath != null)
            {
                previouslyChosenPath = Path.GetDirectoryName(sbomFilePath);
            }
            else
            {
                // A null path means the dialog was cancelled. Nothing is generated, and the
                // remembered folder stays as it was.
                return;
            }

            // The callback returns the generator's Result, so success or failure can be reported
            // after the progress display ends.
            Result result = ProgressUtil.Do(true, false, info =>
            {
                info.ReportMessage("Generating software bill of materials...");
                return generator.GenerateAndExport(project, sbomFilePath);
            });

            if (result.Successful)
                dialogs.Info(Localizations.I18n("Software Bill of Materials has been exported to: {0}", sbomFilePath));
            else
                dialogs.Error(Localizations.I18n("Software Bill of Materials could not be generated: {0}", result.ErrorMessage));
        }

        private static string GetSbomName(IProject project)
        {
            // Uses local time to the second, so a project named Shop gets a name of the form
            // Shop-sbom-yyyyMMddHHmmss.json with the digits filled in.
            var currentDateTime = DateTime.Now.ToString("yyyyMMddHHmmss");
            return  $"{project.Name}-sbom-{currentDateTime}.json";
        }            
    }
}
