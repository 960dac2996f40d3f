/*
 * Model object naming the microflow variable used as a REST call's body. It holds the name under
 * undo, looks the variable up in the call's scope, and exposes the name for renaming.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;

namespace Zenranix.Modeler.Integration
{
    [ModelClass("Microflows", "BodyVariable", SdkName = "Microflows$BodyVariable", IndependentProperties = true)]
    public sealed class BodyVariable : DocumentObject<RestOperationCallAction>
    {
        public const string DEFAULT_VARIABLE_NAME = "";

        private readonly UndoAware<string> _variableName;

        /// <summary>
        /// Looks the name up in scope through the call action's own container and wraps the lookup
        /// result in an Option. This is evaluated on each read, so it follows renames.
        /// </summary>
        public Option<Microflows.Variable> Variable => Option.From(Container.Container.FindScopeVariable(VariableName));

        /// <summary>
        /// Adds a getter/setter pointer over VariableName so a rename can rewrite the name in
        /// place.
        /// </summary>
        public void CollectVariableUsages(List<Pointer<string>> result)
        {
            // Names that are null, empty or whitespace are never added, so unset bodies take no
            // part in renames.
            if (!string.IsNullOrWhiteSpace(VariableName))
            {
                result.Add(new PointerBase<string>(() => VariableName, v => VariableName = v));
            }
        }

        public BodyVariable(RestOperationCallAction container) : base(container)
        {
            _variableName = new UndoAware<string>(this, DEFAULT_VARIABLE_NAME);
        }

        [ModelProperty("VariableName", RetentionType.Default, SdkName = "variableName")]
        public string VariableName { get => _variableName.Value; set => _variableName.Value = value; }

        public override string GetHelpPageName()
        {
            return "consumed-rest-service/#add-entity-to-microflow";
        }
    }
}
