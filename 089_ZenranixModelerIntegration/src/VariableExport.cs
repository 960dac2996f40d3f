/*
 * Output method that stores the export result in a new String variable named by
 * OutputVariableName. It reads no existing variables, so renaming does nothing and no usages are
 * reported. Check only requires the name to be non-empty.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
    [ModelClass("ExportXmlAction", "StringExport", SdkName = "Microflows$VariableExport")]
    public sealed class VariableExport : OutputMethod
    {
        public const string DEFAULT_OUTPUT_VARIABLE_NAME = "";
        private readonly UndoAware<string> _outputVariableName;


        [ModelProperty(SdkName = "outputVariableName")]
        public string OutputVariableName
        {
            get => _outputVariableName.Value;
            set => _outputVariableName.Value = value;
        }

        /// <summary>
        /// Each access builds a new definition whose pointer reads and writes OutputVariableName,
        /// so a rename through the definition updates this property.
        /// </summary>
        public override VariableDefinition Variable =>
            VariableDefinition.New(
                PointerUtil.New(() => OutputVariableName, v => OutputVariableName = v),
                DataType.String
            );

        public VariableExport([NotNull] ExportAction container)
            : base(container)
        {
            _outputVariableName = new UndoAware<string>(this, DEFAULT_OUTPUT_VARIABLE_NAME);
        }

        public override void Check(IProblems problems)
        {
            // Null and empty names both raise CE0049.
            if (string.IsNullOrEmpty(OutputVariableName))
            {
                problems.AddError(ProblemDescriptions.CE0049__NO_VARIABLE_NAME_SPECIFIED).At(this);
            }
        }

        public override void RenameVariable(string oldName, string newName)
        {
            // noop
        }

        public override IEnumerable<string> GetUsedVariables()
        {
            return Enumerable.Empty<string>();
        }

        public override string GetHelpPageName()
        {
            return "export-mapping-action";
        }
    }
}
