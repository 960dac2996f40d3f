/*
 * Edits a download-file action. The constructor keeps only the scope variables that are valid for
 * this action and preselects the one whose name matches the stored name. The combo box setter
 * updates both the cached variable and the stored name, and blocks OK while no variable is
 * selected. A checkbox sets ShowFileInBrowser.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using System.Linq;

namespace Zenranix.Modeler.WebUI.MicroflowActions.DownloadFile
{
    public class DownloadFileActionForm : MicroflowActionForm<DownloadFileAction>
    {
        private readonly List<Variable> allowedVariables;
        private Variable variable;

        public DownloadFileActionForm(DownloadFileAction action) : base(action)
        {
            // The list is built once, at construction, from the container's scope variables.
            allowedVariables = action.Container.ScopeVariables.Where(v => DownloadFileAction.VariableIsValid(v, action)).ToList();
            // Find returns null when no allowed variable has the stored name, for example an empty
            // name, so the combo starts with no selection and validation blocks.
            variable = allowedVariables.Find(v => v.Name == Element.FileDocumentVariableName);
        }

        protected override void CollectInputControls(IGroup inputGroup)
        {
            base.CollectInputControls(inputGroup);
            inputGroup.AddComboBox("File document", allowedVariables, v => v.Name)
                .Get(() => variable)
                .Set(v => { variable = v; Element.FileDocumentVariableName = v == null ? "" : v.Name; })
                .Validate(() => variable == null ? Validation.BlockingError("No variable selected") : null);
        }

        protected override void CollectActionControls(IGroup form)
        {
            form.AddGroupBox("Action")
                .AddCheckBox("Show file in browser instead of downloading, if possible")
                .Get(() => Element.ShowFileInBrowser)
                .Set(v => Element.ShowFileInBrowser = v);
        }
    }
}
