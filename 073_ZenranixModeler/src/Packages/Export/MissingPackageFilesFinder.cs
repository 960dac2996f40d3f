/*
 * Runs the checks before a module is exported. It synchronizes the project file system, consults
 * the background checker, and looks for actions whose generated source files are missing.
 * CheckForMissingFiles turns the combined answer into a go/no-go flag. The missing-files form
 * receives this object, so it can call GenerateMissingSourceFiles and GetMissingFiles through the
 * form-provider interface.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Main.FileSystems;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Packages.Export
{
    [Service]
    public class MissingPackageFilesFinder : IMissingPackageFilesFinder, IMissingSourceFilesProviderForForm
    {
        private readonly IBackgroundCheckerUI backgroundCheckerUI;
        private readonly IEnumerable<ICodeFilesManager> codeFilesManagers;
        private readonly IFileSystemPluginRegistry fileSystemPluginRegistry;
        private readonly IActionsWithMissingFilesFinder actionsWithMissingFilesFinder;

        public MissingPackageFilesFinder(
            IBackgroundCheckerUI backgroundCheckerUI,
            IEnumerable<ICodeFilesManager> codeFilesManagers,
            IFileSystemPluginRegistry fileSystemPluginRegistry,
            IActionsWithMissingFilesFinder actionsWithMissingFilesFinder)
        {
            this.backgroundCheckerUI = backgroundCheckerUI;
            this.codeFilesManagers = codeFilesManagers;
            this.fileSystemPluginRegistry = fileSystemPluginRegistry;
            this.actionsWithMissingFilesFinder = actionsWithMissingFilesFinder;
        }

        public bool CheckForMissingFiles(IModule module)
        {
            var project = module.GetProject();

            var answer = GenerateMissingSourceFilesWithDialog(project, module);

            switch (answer)
            {
                case ContinueExportAnswer.Cancel:
                {
                    return false;
                }

                case ContinueExportAnswer.Continue:
                {
                    return true;
                }
                // Generate writes the files, then falls through to return false, so the export
                // does not proceed in this call.
                case ContinueExportAnswer.Generate:
                {
                    GenerateMissingSourceFiles(project);
                    break;
                }
                default:
                    throw new InvalidOperationException($"Unhandled {nameof(ContinueExportAnswer)} {answer}");
            }

            return false;
        }

        private ContinueExportAnswer GenerateMissingSourceFilesWithDialog(IProject project, IModule module)
        {
            // A failed synchronization cancels the export before any other check runs.
            var synchronized = this.fileSystemPluginRegistry.LaunchSynchronizeProcess(project);
            if (!synchronized)
            {
                return ContinueExportAnswer.Cancel;
            }

            // Project errors cancel the export only if the user declines to continue.
            if (!CheckForErrors())
            {
                return ContinueExportAnswer.Cancel;
            }

            // sources only feeds the dialog heading; whether actions is empty decides if the
            // dialog is needed at all.
            var (actions, sources) = this.actionsWithMissingFilesFinder.GetActionsAndSourcesWithMissingFiles(module);

            // When no action is missing files, the export continues without a dialog.
            if (actions.Any())
            {
                return ShowMissingFilesWarningDialog(sources, module);
            }

            return ContinueExportAnswer.Continue;
        }

        private bool CheckForErrors()
        {
            var check = this.backgroundCheckerUI.Check();
            if (!check.HasErrors)
            {
                return true;
            }

            var exportButton = "Continue exporting";
            var result = Dialogs.AskWarning(
                "The project contains errors. You are recommended to solve these errors before exporting. \r\n\r\nDo you want to continue exporting?",
                new[] { exportButton, "Cancel" }, "Cancel");

            // Any result other than the continue button counts as stop, including the default
            // Cancel.
            return result == exportButton;
        }

        public void GenerateMissingSourceFiles(IProject project)
        {
            // Every registered code files manager writes its files for the whole project, not just
            // for the module being exported.
            this.codeFilesManagers.ForEach(mgr => mgr.WriteFiles(project));
        }

        private ContinueExportAnswer ShowMissingFilesWarningDialog(
            string sources,
            IModule module)
        {
            // The form receives this finder and the module, and the user's choice is read back
            // from form.Answer after ShowDialog returns.
            var form = new ModulePackageMissingSourceFilesForm(this, module)
            {
                TopLabel = $"These {sources} actions are missing generated source files:",
                BottomLabel = "Do you want to continue exporting this module?"
            };

            DialogUtils.ShowDialog(form);

            return form.Answer;
        }

        public IEnumerable<string> GetMissingFiles(IModule module)
        {
            // Delegates to the same finder that the export check uses.
            return this.actionsWithMissingFilesFinder.GetActionsWithMissingFiles(module);
        }
    }
}
