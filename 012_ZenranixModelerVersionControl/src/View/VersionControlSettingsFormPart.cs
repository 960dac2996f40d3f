/*
 * Builds the Version Control tab of the settings form and holds the user's edits until they
 * confirm. The constructor copies the file comparison and private version control values from
 * ModelerSettings into fields. The controls read and write those fields, and OnOKPressed writes
 * them back. The Git name and e-mail are loaded when the Git group is built, and saved only when
 * Git private version control is enabled. CollectControls must therefore run before OnOKPressed,
 * or the Git values are never loaded.
 */
using System;
using System.IO;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.Settings;
using Zenranix.Modeler.VersionControl.Git.Settings;

namespace Zenranix.Modeler.VersionControl.View
{
    internal class VersionControlSettingsFormPart : IVersionControlSettingsFormPart
    {
        private readonly ModelerSettings settings;
        private readonly IGitSettingsManager gitSettingsManager;
        private readonly IOptionProvider optionProvider;
        private readonly IMarketRestrictions marketRestrictions;
        /// <summary>
        /// Null until CreateGitControls loads it; after that it is reused and edited in place by
        /// the Name and Email boxes.
        /// </summary>
        private GitPrivateVersionControlSettings gitPrivateVersionControlSettings;
        private bool enableSvnPrivateVersionControl;
        private bool enableGitPrivateVersionControl;
        private string fileComparisonExe;
        private string fileComparisonArgs;

        public VersionControlSettingsFormPart(ModelerSettings settings, IGitSettingsManager gitSettingsManager, IOptionProvider optionProvider, IMarketRestrictions marketRestrictions)
        {
            this.settings = settings;
            this.gitSettingsManager = gitSettingsManager;
            this.optionProvider = optionProvider;
            this.marketRestrictions = marketRestrictions;
            fileComparisonExe = settings.FileComparisonExe;
            fileComparisonArgs = settings.FileComparisonArgs;
            enableSvnPrivateVersionControl = settings.EnablePrivateVersionControl;
            enableGitPrivateVersionControl = settings.EnableGitPrivateVersionControl;
        }

        public void CollectControls(TabControlSpec tabControl)
        {
            // Groups are added in this order: file comparison, SVN, then Git marked as beta. If
            // loading the Git settings fails, the exception comes after the first two groups have
            // been added.
            var vcTab = tabControl.AddTabPage("Version Control", false);
            CollectFileComparisonControls(vcTab);

            var svnGroup = vcTab.AddGroupBox(VersionControlSystem.Svn.ToString());
            CreateSvnControls(svnGroup);

            var gitGroup = vcTab.AddGroupBox($"{VersionControlSystem.Git} (Beta)");
            CreateGitControls(gitGroup);
        }

        private void CreateSvnControls(GroupBoxSpec vcsGroup)
        {
            vcsGroup.AddCheckBox($"Enable private version control with {VersionControlSystem.Svn}.")
                .Get(() => enableSvnPrivateVersionControl)
                .Set(v => enableSvnPrivateVersionControl = v);
        }

        private void CreateGitControls(GroupBoxSpec vcsGroup)
        {
            // Loads only on the first build, so building the controls again keeps unsaved name and
            // e-mail edits.
            if (gitPrivateVersionControlSettings == null)
            {
                var result = gitSettingsManager.Load();
                if (ResultOkErrorUtil.IsError(result, out var error))
                {
                    // A failed load aborts building the tab with an ArgumentException carrying the
                    // loader's message.
                    throw new ArgumentException(error.ErrorMessage);
                }
                gitPrivateVersionControlSettings = result.OkValue;
            }

            vcsGroup.AddCheckBox($"Enable private version control with {VersionControlSystem.Git}.")
                .Get(() => enableGitPrivateVersionControl)
                .Set(v => enableGitPrivateVersionControl = v);
            vcsGroup.AddTextBox("Name")
                .Get(() => gitPrivateVersionControlSettings.Username)
                .Set(v => gitPrivateVersionControlSettings.Username = v)
                .Editable(enableGitPrivateVersionControl);
            vcsGroup.AddTextBox("Email")
                .Get(() => gitPrivateVersionControlSettings.Email)
                .Set(v => gitPrivateVersionControlSettings.Email = v)
                .Editable(enableGitPrivateVersionControl);
            vcsGroup.AddLabel("The name and e-mail will be saved to the global Git configuration.")
                .IndentControlMargin();
        }

        private void CollectFileComparisonControls(IGroup form)
        {
            var group = form.AddGroupBox("File comparison");
            group.AddTextBoxAndButton(
                    "Executable",
                    "Browse...",
                    ShowOpenFileDialog)
                .Get(() => fileComparisonExe)
                .Target(Target.Modeler);
            group.AddLabel(
                    "The file comparison tool is used to view the details of "
                    + "file changes in the commit dialog. Examples of such tools are TortoiseMerge.exe "
                    + "and WinMergeU.exe.")
                .IndentControlMargin();
            group.AddTextBox("Argument pattern")
                .Get(() => fileComparisonArgs)
                .Set(v => fileComparisonArgs = v);
            group.AddLabel(
                    "The argument pattern is passed to the file comparison tool. "
                    + "Use placeholder {0} for the original file and {1} for the changed file (mine).")
                .IndentControlMargin();
        }

        private void ShowOpenFileDialog()
        {
            using var dialog = new Eto.Forms.OpenFileDialog
            {
                Title = "File Comparison Executable"
            };
            dialog.Filters.Add(new FileFilter("Executables (*.exe)", "*.exe"));
            dialog.Filters.Add(new FileFilter("All Files (*.*)", "*.*"));

            // Cancelling leaves both the executable and the argument pattern as they were.
            if (dialog.ShowDialog(null) == DialogResult.Ok)
            {
                fileComparisonExe = dialog.FileName;
                // GetFileName returns null only for a null path; the fallback keeps the
                // comparisons below from throwing.
                var exeName = Path.GetFileName(fileComparisonExe) ?? "";
                // Known tools get a matching argument pattern, compared case-insensitively. A file
                // named tortoisemerge.EXE gets the /base and /mine pattern; any other executable
                // keeps the current pattern.
                if (exeName.Equals("TortoiseMerge.exe", StringComparison.InvariantCultureIgnoreCase))
                {
                    fileComparisonArgs = "/base:\"{0}\" /mine:\"{1}\"";
                }
                else if (exeName.Equals("WinMergeU.exe", StringComparison.InvariantCultureIgnoreCase))
                {
                    fileComparisonArgs = "\"{0}\" \"{1}\"";
                }
            }
        }

        public void OnOKPressed()
        {
            // The plain settings are written first, so they are kept even if the Git save below
            // fails.
            settings.FileComparisonExe = fileComparisonExe;
            settings.FileComparisonArgs = fileComparisonArgs;
            settings.EnablePrivateVersionControl = enableSvnPrivateVersionControl;
            settings.EnableGitPrivateVersionControl = enableGitPrivateVersionControl;

            // The name and e-mail are saved to Git only when Git private version control is on. A
            // failed save is reported in an error dialog and is not retried.
            if (enableGitPrivateVersionControl)
            {
                if (ResultOkErrorUtil.IsError(gitSettingsManager.Save(gitPrivateVersionControlSettings.Username, gitPrivateVersionControlSettings.Email), out var error))
                {
                    Zenranix.Modeler.Utility.Dialogs.Error(error.ErrorMessage, error.ErrorDetails);
                }
            }
        }
    }
}
