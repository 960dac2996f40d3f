/*
 * Output method that stores the exported XML in an existing in-scope variable of type
 * System.FileDocument, named by TargetDocumentVariableName. It validates that name, follows
 * variable renames, reports the name as used, and builds the activity caption from it. It also
 * supplies a form part whose combo box lists only compatible variables. It defines no new
 * variable, so Variable returns null.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.MicroFlows.Actions.Object.Retrieve;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Forms;

namespace Zenranix.Modeler.Integration.MicroflowActions
{
    [ModelClass("ExportXmlAction", "FileDocumentExport")]
    class FileDocumentExport : OutputMethod
    {
        /// <summary>
        /// An empty string means no target has been chosen. Check, GetUsedVariables and GetCaption
        /// all test for "".
        /// </summary>
        private readonly UndoAware<string> _targetDocumentVariableName;

        public FileDocumentExport(ExportXmlAction container)
            : base(container)
        {
            _targetDocumentVariableName = new UndoAware<string>(this, "");
        }

        [ModelProperty("TargetDocumentVariableName")]
        public string TargetDocumentVariableName
        {
            get { return _targetDocumentVariableName.Value; }
            set { _targetDocumentVariableName.Value = value; }
        }

        public override VariableDefinition Variable
        {
            // No variable is introduced by this output, since the XML goes into a variable that
            // already exists.
            get { return null; }
        }

        public override void Check(Problems problems)
        {
            if (TargetDocumentVariableName == "")
                problems.AddError("No XML document specified.").At(this);
            else
            {
                // The lookup starts from the container of the owning action, so it sees the
                // variables in scope at the activity.
                Variable variable = ((MicroFlowObject)Container.Container).FindScopeVariable(TargetDocumentVariableName);
                // Variables of System.FileDocument or of a type derived from it pass the type test
                // below.
                DataType expectedType = DataType.Object(SystemModule.FileDocumentId, this);
                if (variable == null)
                    problems.AddError("Variable '{0}' does not exist.", TargetDocumentVariableName).At(this);
                else if (!variable.DataType.CanBeUsedAs(expectedType))
                    problems.AddError("Variable type should be or derive from System.FileDocument, but is {0}.", variable.DataType).At(this);
            }
        }

        public override void RenameVariable(string oldName, string newName)
        {
            // Only an exact name match is renamed; other names are left as they are.
            if (TargetDocumentVariableName == oldName)
                TargetDocumentVariableName = newName;
        }

        public override IEnumerable<string> GetUsedVariables()
        {
            if (TargetDocumentVariableName != "")
                yield return TargetDocumentVariableName;
        }

        public override string GetCaption()
        {
            string caption = "Export XML document";
            // For example, a target named Doc gives "Export XML document (Doc)", and an empty name
            // gives the plain text.
            if (TargetDocumentVariableName != "")
                caption += string.Format(" ({0})", TargetDocumentVariableName);
            return caption;
        }

        public override IFormPart GetFormPart()
        {
            return new FormPart(this);
        }

        private class FormPart : IFormPart
        {
            private readonly DataType fileDocumentType;
            private readonly FileDocumentExport export;

            public FormPart(FileDocumentExport export)
            {
                this.export = export;
                fileDocumentType = DataType.Object(SystemModule.FileDocumentId, export);
            }

            public void CollectControls(IGroup grp)
            {
                // Only the names of variables whose type can be used as System.FileDocument are
                // offered, so the list matches the type rule in Check.
                IEnumerable<string> list = export.Container.ScopeVariables.Where(v => v.DataType.CanBeUsedAs(fileDocumentType)).Select(v => v.Name);
                grp.AddComboBox("Name", list, x => x)
                    .Get(() => export.TargetDocumentVariableName)
                    .Set(v => export.TargetDocumentVariableName = v);
            }

            public bool BeforeCommit()
            {
                // Always true, since this part has nothing to validate before the dialog commits.
                return true;
            }
        }
    }
}
