/*
 * Holds a variable name for a REST operation call action, registered as a Microflows model class,
 * in one undo-aware string that starts as DEFAULT_VARIABLE_NAME.
 */
#nullable enable
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [ModelClass("Microflows", "OutputVariable", SdkName = "Microflows$OutputVariable", IndependentProperties = true)]
    public sealed class OutputVariable : DocumentObject<RestOperationCallAction>
    {
        [ModelProperty("VariableName", RetentionType.Persistent, SdkName = "variableName")]
        public string VariableName
        {
            get => _variableName.Value;
            set => _variableName.Value = value;
        }

        /// <summary>
        /// The constructor gives this initial name to every new OutputVariable; nothing here checks
        /// the name or makes it unique.
        /// </summary>
        public const string DEFAULT_VARIABLE_NAME = "Variable";

        private readonly UndoAware<string> _variableName;

        public OutputVariable(RestOperationCallAction container) : base(container)
        {
            _variableName = new UndoAware<string>(this, DEFAULT_VARIABLE_NAME);
        }

        public override string GetHelpPageName() => "consumed-rest-service/#add-entity-to-microflow";
    }
}
