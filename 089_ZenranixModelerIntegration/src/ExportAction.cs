/*
 * Microflow action that runs an export mapping and passes the result to an output method. It has
 * two parts: a MappingRequestHandling that names the mapping, and an OutputMethod. The shown
 * output methods either fill an existing file document variable or define a new string variable.
 * Both parts and the validation flag live in UndoAware wrappers, so every edit goes through the
 * undo system. Check, RenameVariable and GetUsedVariables hand each call to the two parts and
 * merge their answers.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Common;
using Zenranix.Modeler.Integration.MicroflowActions;

namespace Zenranix.Modeler.Integration
{
    [UINameAttribute("Export with mapping")]
    [AllowedFlows(AllowedIn.Microflows)]
    [ModelClass("Microflows", "ExportXmlAction", SdkName = "Microflows$ExportXmlAction")]
    public sealed class ExportAction : MicroflowAction, IUseVariable
    {
        /// <summary>
        /// Default for IsValidationRequired; the constructor passes a literal false, which matches
        /// this value.
        /// </summary>
        public const bool DEFAULT_IS_VALIDATION_REQUIRED = false;
        private readonly UndoAware<MappingRequestHandling> _resultHandling;
        private readonly UndoAware<OutputMethod> _outputMethod;
        private readonly UndoAware<bool> _isValidationRequired;

        internal static LocalizableString CAPTION = LocalizableDescription.Type(typeof(ExportAction));

        /// <summary>
        /// Resolved through ResultHandling.Mapping; Check treats the result as possibly null, for
        /// example when no mapping is found.
        /// </summary>
        public ExportMapping ExportMapping => ResultHandling.Mapping;

        public override void Check(IProblems problems)
        {
            ResultHandling.Check(problems);
            OutputMethod?.Check(problems);

            // Validation needs a schema-based mapping, so both a missing mapping and a mapping
            // without XmlSchemaId raise CE0221.
            if (IsValidationRequired)
            {
                if (this.ExportMapping?.XmlSchemaId == null)
                {
                    problems.AddError(ProblemDescriptions.CE0221__VALIDATION_ONLY_SUPPORTED_FOR_MAPPINGS_THAT_ARE_BASED_ON_XML_SCHEMAS).At(this);
                }
            }
        }

        public void RenameVariable(string oldName, string newName)
        {
            ResultHandling.RenameVariable(oldName, newName);
            OutputMethod.RenameVariable(oldName, newName);

        }

        /// <summary>
        /// Names from the mapping side come first, then those from the output method; duplicates
        /// are kept.
        /// </summary>
        public IList<string> GetUsedVariables()
        {
            var result = new List<string>();
            ResultHandling.CollectVariableUsages(result);
            result.AddRange(OutputMethod.GetUsedVariables());

            return result;
        }

        public override string GetCaption()
        {
            // With no content type the caption is plain "Export"; otherwise the localized enum
            // caption fills {0}, giving for example "Export to" followed by that caption.
            var contentType = ResultHandling.MappedContentType;
            if (!contentType.HasValue)
                return Localizations.I18nWithContext("Export", "Microflow activity");
            return Localizations.I18nWithContext("Export to {0}", "Microflow activity", LocalizedEnumUtil.GetLocalizedCaption(contentType.Value));
        }

        /// <summary>
        /// A new action starts with empty request handling, a file document export as output and
        /// validation off; ExportActionCreator then sets the mapping id.
        /// </summary>
        public ExportAction([NotNull] ActionActivity container) : base(container)
        {
            _resultHandling = new UndoAware<MappingRequestHandling>(this, new MappingRequestHandling(this));
            _outputMethod = new UndoAware<OutputMethod>(this, new FileDocumentExport(this));
            _isValidationRequired = new UndoAware<bool>(this, false);
        }

        [ModelProperty(SdkName = "resultHandling")]
        public MappingRequestHandling ResultHandling
        {
            get => _resultHandling.Value;
            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value));

                _resultHandling.Value = value;
                // Re-parenting the new part is needed because parts look things up through
                // Container, as FileDocumentExport does when it resolves its variable in scope.
                value.Container = this;
            }
        }

        [ModelProperty(SdkName = "outputMethod")]
        public OutputMethod OutputMethod
        {
            get => _outputMethod.Value;
            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value));

                _outputMethod.Value = value;
                // Same re-parenting as for ResultHandling, so the new output method's checks
                // resolve against this action.
                value.Container = this;
            }
        }

        [ModelProperty(SdkName = "isValidationRequired")]
        public bool IsValidationRequired
        {
            get => _isValidationRequired.Value;
            set => _isValidationRequired.Value = value;
        }

        public override string GetHelpPageName()
        {
            return "export-mapping-action";
        }

        /// <summary>
        /// Null for FileDocumentExport, and a String variable definition for VariableExport.
        /// </summary>
        public VariableDefinition Variable => OutputMethod.Variable;

    }
}
