/*
 * Models a microflow activity that reads a document variable and imports it through a mapping,
 * with the mapped result handled by a ResultHandling object. The input variable name, the result
 * handling and the validation flag each live in an undo-aware field, and writes go through the
 * properties so edits can be undone. The chosen mapping is held by
 * ResultHandling.ImportMappingCall, so ImportMapping, VariableName, VariableDataType,
 * GetReturnType and the caption all read through it. Check validates the input variable's type and
 * the validation setting, then lets ResultHandling check its own part.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Integration.MicroflowActions;

namespace Zenranix.Modeler.Integration
{
    [UIName("Import with mapping")]
    [AllowedFlows(AllowedIn.Microflows)]
    [ModelClass("Microflows", "ImportXmlAction", SdkName = "Microflows$ImportXmlAction")]
    public sealed class ImportAction : MicroflowAction, IUseVariable, IHandlesMicroflowResult
    {
        public const string DEFAULT_XML_DOCUMENT_VARIABLE_NAME = "";
        public const bool DEFAULT_IS_VALIDATION_REQUIRED = false;

        /// <summary>
        /// Backing stores for the model properties further down; code should use those properties
        /// rather than these fields so changes stay undoable.
        /// </summary>
        readonly UndoAware<string> _xmlDocumentVariableName;
        readonly UndoAware<ResultHandling> _resultHandling;
        readonly UndoAware<bool> _isValidationRequired;

        /// <summary>
        /// Derived rather than stored, and null while no mapping call is set.
        /// </summary>
        public ImportMapping ImportMapping => ResultHandling.ImportMappingCall?.Mapping;

        /// <summary>
        /// Validation is possible only when the selected mapping references a schema, and it is
        /// false when no mapping is selected.
        /// </summary>
        public bool SupportsValidation => ImportMapping?.XmlSchemaId is not null;

        /// <summary>
        /// The setter keeps the current StoreInVariable flag and changes only the result variable
        /// name.
        /// </summary>
        public string VariableName { get => ResultHandling.ResultVariableName; set => ResultHandling.SetStoreInVariable(ResultHandling.StoreInVariable, value); }

        public DataType VariableDataType => ResultHandling.VariableDataType;

        public void SetMappingId(ImportMappingIdentifier mappingId)
        {
            // Runs as a single undoable property change named "mapping", whether the mapping is
            // cleared or replaced.
            UndoManager.PropDo(this, "mapping", () =>
            {
                if (mappingId is null)
                {
                    ResultHandling.ImportMappingCall = null;
                }
                else
                {
                    // An existing call is reused so that its other settings survive when only the
                    // mapping id changes; otherwise a new call is bound to the current
                    // ResultHandling.
                    var call = ResultHandling.ImportMappingCall ?? new ImportMappingCall(ResultHandling);
                    call.SetMappingId(mappingId);
                    ResultHandling.ImportMappingCall = call;
                }
            });
        }

        public override void Check(IProblems problems)
        {
            if (DocumentVariableName == "")
            {
                problems.AddError(ProblemDescriptions.CE0238__NO_INPUT_VARIABLE_SPECIFIED).At(this);
            }
            else
            {
                // The variable is looked up by name in the scope of the containing activity.
                var variable = Container.FindScopeVariable(DocumentVariableName);
                if (!IsVariableAllowed(variable))
                {
                    problems.AddError(ProblemDescriptions.CE0239__VARIABLE_SHOULD_BE_STRING_OR_SPECIALIZATION_OF_TYPE_OR_BUT(SystemModule.FileDocumentId.ToString(), SystemModule.HttpMessageId.ToString(), variable.DataType.ToString())).At(this);
                }
            }

            if (!SupportsValidation && IsValidationRequired)
            {
                problems.AddError(ProblemDescriptions.CE6895__JSON_VALIDATION_NOT_SUPPORTED).At(this);
            }

            ResultHandling.Check(problems, true, true);
        }

        /// <summary>
        /// Accepts a variable whose type can be used as the file-document or HTTP-message object
        /// type, or that is exactly String; v must not be null, because its DataType is read.
        /// </summary>
        public bool IsVariableAllowed(Microflows.Variable v)
        {
            var fileDocType = DataType.Object(SystemModule.FileDocumentId);
            var httpMessageType = DataType.Object(SystemModule.HttpMessageId);

            return v.DataType.CanBeUsedAs(this, fileDocType) || v.DataType.CanBeUsedAs(this, httpMessageType) ||
                   v.DataType == DataType.String;
        }

        public void RenameVariable(string oldName, string newName)
        {
            // Both the input reference and any names held by ResultHandling are renamed, so every
            // reference follows the rename.
            if (DocumentVariableName == oldName)
            {
                DocumentVariableName = newName;
            }

            ResultHandling.RenameVariable(oldName, newName);
        }

        public IList<string> GetUsedVariables()
        {
            List<string> result = new();
            if (DocumentVariableName != "")
            {
                result.Add(DocumentVariableName);
            }

            ResultHandling.CollectVariableUsages(result);

            return result;
        }

        internal static LocalizableString CAPTION = LocalizableDescription.Type(typeof(ImportAction));
        public override string GetCaption()
        {
            // Without a mapping call the caption is generic; otherwise it names the call's content
            // type in upper case.
            if (ResultHandling.ImportMappingCall is null)
            {
                return Localizations.I18nWithContext("Import", "Microflow activity");
            }

            return Localizations.I18nWithContext("Import from {0}", "Microflow activity",
                                                 ResultHandling.ImportMappingCall?.ContentType.ToUpperString());
        }

        public DataType GetReturnType()
        {
            // Returns Void when the result is not stored, and Unknown when it is stored but no
            // mapping call is set.
            if (!ResultHandling.StoreInVariable)
            {
                return DataType.Void;
            }

            return ResultHandling.ImportMappingCall?.GetReturnType() ?? DataType.Unknown;
        }

        public ImportAction(ActionActivity container) : base(container)
        {
            _xmlDocumentVariableName = new UndoAware<string>(this, DEFAULT_XML_DOCUMENT_VARIABLE_NAME);
            // Each action starts with its own ResultHandling, which this action owns.
            _resultHandling = new UndoAware<ResultHandling>(this, new ResultHandling(this));
            _isValidationRequired = new UndoAware<bool>(this, DEFAULT_IS_VALIDATION_REQUIRED);
        }

        [ModelProperty("XmlDocumentVariableName", RetentionType.Required, SdkName = "xmlDocumentVariableName")]
        public string DocumentVariableName { get => _xmlDocumentVariableName.Value; set => _xmlDocumentVariableName.Value = value; }

        [ModelProperty("ResultHandling", RetentionType.Required, SdkName = "resultHandling")]
        public ResultHandling ResultHandling
        {
            get => _resultHandling.Value;
            set
            {
                // Null is rejected because the members above dereference ResultHandling without
                // checking it.
                if (value == null)
                    throw new ArgumentNullException("value");
                _resultHandling.Value = value;
                // The new handling is re-parented to this action, so it reports this action as its
                // container.
                value.Container = this;
            }
        }

        [ModelProperty("IsValidationRequired", RetentionType.Required, SdkName = "isValidationRequired")]
        public bool IsValidationRequired { get => _isValidationRequired.Value; set => _isValidationRequired.Value = value; }

        public override string GetHelpPageName()
        {
            return "import-mapping-action";
        }
    }
}
