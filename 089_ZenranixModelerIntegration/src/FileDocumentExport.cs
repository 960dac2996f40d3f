/*
 * Output method that writes the export into an existing variable named by
 * TargetDocumentVariableName, so it defines no variable of its own. Check needs a name to be set,
 * then finds that variable in the action's scope and requires its type to be usable as a System
 * file document object. Renaming and usage reporting both track that one name, and an empty name
 * means no usage.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [ModelClass("ExportXmlAction", "FileDocumentExport", SdkName = "Microflows$FileDocumentExport")]
    public sealed class FileDocumentExport : OutputMethod
    {
        public const string DEFAULT_TARGET_DOCUMENT_VARIABLE_NAME = "";
        private readonly UndoAware<string> _targetDocumentVariableName;

        /// <summary>
        /// Null because the target is an existing variable, not one this action declares.
        /// </summary>
        public override VariableDefinition Variable => null;

        public override void Check(IProblems problems)
        {
            if (TargetDocumentVariableName == DEFAULT_TARGET_DOCUMENT_VARIABLE_NAME)
            {
                problems.AddError(ProblemDescriptions.CE0231__NO_FILE_DOCUMENT_SPECIFIED).At(this);
            }
            else
            {
                // Container is the ExportAction, and its Container is the activity whose scope is
                // searched.
                Variable variable = Container.Container.FindScopeVariable(TargetDocumentVariableName);
                DataType typeToCheck = DataType.Object(SystemModule.FileDocumentId);
                if (!variable.DataType.CanBeUsedAs(this, typeToCheck))
                {
                    problems.AddError(ProblemDescriptions.CE0232__VARIABLE_TYPE_SHOULD_BE_OR_DERIVE_FROM_SYSTEM(variable.DataType.ToString())).At(this);
                }
            }
        }

        public override void RenameVariable(string oldName, string newName)
        {
            // Only an exact match with the old name is renamed; any other name is left untouched.
            if (TargetDocumentVariableName == oldName)
            {
                TargetDocumentVariableName = newName;
            }
        }

        public override IEnumerable<string> GetUsedVariables()
        {
            // An empty name means nothing is chosen yet, so no usage is reported.
            if(TargetDocumentVariableName != DEFAULT_TARGET_DOCUMENT_VARIABLE_NAME)
                yield return TargetDocumentVariableName;
        }

        [ModelProperty(SdkName = "targetDocumentVariableName")]
        public string TargetDocumentVariableName
        {
            get => _targetDocumentVariableName.Value;
            set => _targetDocumentVariableName.Value = value;
        }

        public FileDocumentExport([NotNull] ExportAction container)
            : base(container)
        {
            _targetDocumentVariableName = new UndoAware<string>(this, DEFAULT_TARGET_DOCUMENT_VARIABLE_NAME);
        }

        public override string GetHelpPageName()
        {
            return "export-mapping-action";
        }
    }
}
