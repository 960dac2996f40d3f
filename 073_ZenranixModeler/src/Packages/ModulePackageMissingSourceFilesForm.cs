/*
 * Dialog listing a module's missing source files, taken from a provider, with the caller-supplied
 * TopLabel and BottomLabel around the list. A Generate button asks the provider to generate
 * missing source files for the whole project, then re-reads the list and refreshes the form.
 * Answer records the outcome: Cancel by default, Continue when OK is pressed, and Generate after
 * the button is clicked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Packages
{
    public class ModulePackageMissingSourceFilesForm : DefaultFormSpec
    {
        private List<string> missingFiles;
        private readonly IMissingSourceFilesProviderForForm missingFilesProviderForForm;
        private readonly IModule module;
        /// <summary>
        /// Stays Cancel if the dialog closes without OK or Generate.
        /// </summary>
        private ContinueExportAnswer answer = ContinueExportAnswer.Cancel;

        public string TopLabel { get; set; } = "";
        public string BottomLabel { get; set; } = "";

        public ModulePackageMissingSourceFilesForm(IMissingSourceFilesProviderForForm missingFilesProviderForForm, IModule module)
        {
            this.missingFilesProviderForForm = missingFilesProviderForForm;
            this.module = module;
            this.missingFiles = this.missingFilesProviderForForm.GetMissingFiles(module).ToList();
        }

        public ContinueExportAnswer Answer => this.answer;

        public override string Title => "Missing Source Files";

        public override string OkButtonCaption => "Continue";

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            GroupBoxSpec panel = grp.AddGroupBox("Source Files");

            TableSpec container = panel.AddTable(0);
            var columnLabel = container.AddColumn(200);
            var columnButton = container.AddColumn(75);

            columnLabel.AddLabel(this.TopLabel);

            // The Generate button is added only if files were missing when the controls were
            // built.
            if (this.missingFiles.Count > 0)
            {
                columnButton.AddButton(
                    "Generate",
                    () => this.OnClickGenerate(uiForm)
                ).Width(73);
            }

            // The lambda reads the field each time it is called, so a list replaced by Generate is
            // seen the next time the grid asks for rows.
            panel.AddGrid<string>(
                name: "Source Files",
                getObjects: () => this.missingFiles,
                initGrid: this.InitGrid,
                height: 200
            );

            panel.AddLabel(this.BottomLabel);
        }

        public override bool OnOKPressed()
        {
            this.answer = ContinueExportAnswer.Continue;
            return true;
        }

        private void OnClickGenerate(IUIFrameworkForm uiForm)
        {
            // If OK is pressed after generating, OnOKPressed overwrites this with Continue.
            this.answer = ContinueExportAnswer.Generate;
            this.missingFilesProviderForForm.GenerateMissingSourceFiles(this.module.GetProject());
            this.missingFiles = this.missingFilesProviderForForm.GetMissingFiles(this.module).ToList();

            (uiForm as System.Windows.Forms.Form)?.Refresh();
        }

        private void InitGrid(Controls.Grids.IEtoGridConfig<string> config)
        {
            // No row can be selected: a selection is cleared again as soon as it is made.
            config.AutoSelectFirstRow = false;
            config.SelectionChanged += rows => { if (rows.Count > 0) config.GetUnderlyingGrid().SetSelection(null); };
            // A single sorted column shows each string itself.
            config.AddTextColumn("Action Name", 10, i => i).Sort();
        }
    }
}
