/*
 * Models a flow action that fills a document template and writes the result to a file object, with
 * a language choice, an output type, per-parameter argument mappings and four optional margin
 * expressions, each held in undo-aware storage. Check validates these settings against the
 * enclosing scope and the resolved template, and stops early when no template is set or when the
 * mappings no longer match the template. Postprocess prepares the margin expressions so they are
 * expected to yield a decimal. RenameVariable and GetUsedVariables walk the file and language
 * names, the mapping arguments and the margin expressions, while CollectUsages reports the
 * template and the margins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DocumentTemplates.Documents;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.DocumentTemplates.GenerateDocumentAction {
    /// <summary>
    /// Model element for the generate-document action; the flows attribute permits it in
    /// microflows, rules and nanoflows.
    /// </summary>
    [ModelClass("Microflows", "GenerateDocumentAction", SdkName = "Microflows$GenerateDocumentAction")]
    [AllowedFlowsAttribute(AllowedIn.Microflows | AllowedIn.Rules | AllowedIn.Nanoflows)]
    public sealed class GenerateDocumentAction : MicroflowAction, IUseVariable, IHasUsages
    {
        private static readonly Lazy<IIconManager> iconManager = new Lazy<IIconManager>(DIContainer.ServiceLocator.ObsoleteResolve<IIconManager>);

        public const string DEFAULT_FILE_VARIABLE_NAME = "";
        public const string DEFAULT_LANGUAGE_VARIABLE_NAME = "";
        public const TargetDocumentType DEFAULT_DOCUMENT_TYPE = TargetDocumentType.HTML;
        public const LanguageSettingType DEFAULT_LANGUAGE_SETTING = LanguageSettingType.CurrentUser;
        public const bool DEFAULT_OVERRIDE_TOP_MARGIN = false;
        public const bool DEFAULT_OVERRIDE_BOTTOM_MARGIN = false;
        public const bool DEFAULT_OVERRIDE_LEFT_MARGIN = false;
        public const bool DEFAULT_OVERRIDE_RIGHT_MARGIN = false;

        /// <summary>
        /// Each setting sits in an UndoAware wrapper bound to this object, and the public
        /// properties read and write through its Value.
        /// </summary>
        private readonly UndoAware<string> _fileVariableName;
        private readonly UndoAware<string> _languageVariableName;
        private readonly UndoAware<TargetDocumentType> _documentType;
        private readonly UndoAware<LanguageSettingType> _languageSetting;
        private readonly UndoAware<DocumentTemplateIdentifier> _documentTemplateId;
        /// <summary>
        /// Holds one mapping per template parameter; CheckParameterMappingUpToDate compares its
        /// entries with the template's parameter keys.
        /// </summary>
        private readonly UndoAwareList<DocumentTemplateParameterMapping> parameterMappings;
        private readonly UndoAware<bool> _overrideTopMargin;
        private readonly UndoAware<bool> _overrideBottomMargin;
        private readonly UndoAware<bool> _overrideLeftMargin;
        private readonly UndoAware<bool> _overrideRightMargin;
        private readonly UndoAware<MicroflowExpression> _marginLeftInInch;
        private readonly UndoAware<MicroflowExpression> _marginRightInInch;
        private readonly UndoAware<MicroflowExpression> _marginTopInInch;
        private readonly UndoAware<MicroflowExpression> _marginBottomInInch;

        /// <summary>
        /// Resolved from DocumentTemplateId on every read rather than cached, so it can be null
        /// when no id is set; callers such as CheckParameterMappingUpToDate handle that case.
        /// </summary>
        public DocumentTemplate DocumentTemplate { get { return IdentifierUtil.Resolve(DocumentTemplateId, this); } }

        [ModelProperty("FileVariableName", Retention = RetentionType.Always, SdkName="fileVariableName")]
        public string FileVariableName
        {
            get { return _fileVariableName.Value; }
            set { _fileVariableName.Value = value; }
        }

        [ModelProperty("LanguageVariableName", Retention = RetentionType.Always, SdkName="languageVariableName")]
        public string LanguageVariableName
        {
            get { return _languageVariableName.Value; }
            set { _languageVariableName.Value = value; }
        }
        
        [ModelProperty("DocumentType", Retention = RetentionType.Always, SdkName="documentType")]
        public TargetDocumentType DocumentType
        {
            get { return _documentType.Value; }
            set { _documentType.Value = value; }
        }

        [ModelProperty("LanguageSetting", Retention = RetentionType.Always, SdkName="languageSetting")]
        public LanguageSettingType LanguageSetting
        {
            get { return _languageSetting.Value; }
            set { _languageSetting.Value = value; }
        }

        [ModelProperty("DocumentTemplate", Retention = RetentionType.Always, SdkName="documentTemplate", Optional=true)]
        public DocumentTemplateIdentifier DocumentTemplateId
        {
            get { return _documentTemplateId.Value; }
            set { _documentTemplateId.Value = value; }
        }

        /// <summary>
        /// Exposes the mutable mapping list to the model attribute under the "ParameterMappings"
        /// name, while outside code gets the read-only view from ParameterMappings.
        /// </summary>
        [ModelProperty("ParameterMappings", Retention = RetentionType.Always, SdkName = "parameterMappings")]
        private IList<DocumentTemplateParameterMapping> ParameterMappingsStorage {
            get { return parameterMappings; }
        }
        public ReadOnlyList<DocumentTemplateParameterMapping> ParameterMappings {
            get { return parameterMappings.ReadOnly(); }
        }
        /// <summary>
        /// Both list edits run inside UndoManager.Do under a short label, so each clear or add is
        /// recorded as one named step.
        /// </summary>
        public void ClearParameterMappings ()
        {
            UndoManager.Do(this, "clear parameter mappings", () => parameterMappings.Clear());
        }
        public void AddParameterMapping (DocumentTemplateParameterMapping mapping)
        {
            UndoManager.Do(this, "add parameter mapping", () => parameterMappings.Add(mapping));
        }
        
        [ModelProperty("OverrideTopMargin", Retention = RetentionType.Always, SdkName="overrideTopMargin")]
        public bool OverrideTopMargin {
            get { return _overrideTopMargin.Value; }
            set { _overrideTopMargin.Value = value; }
        }
        
        [ModelProperty("OverrideBottomMargin", Retention = RetentionType.Always, SdkName="overrideBottomMargin")]
        public bool OverrideBottomMargin {
            get { return _overrideBottomMargin.Value; }
            set { _overrideBottomMargin.Value = value; }
        }
        
        [ModelProperty("OverrideLeftMargin", Retention = RetentionType.Always, SdkName="overrideLeftMargin")]
        public bool OverrideLeftMargin {
            get { return _overrideLeftMargin.Value; }
            set { _overrideLeftMargin.Value = value; }
        }
        
        [ModelProperty("OverrideRightMargin", Retention = RetentionType.Always, SdkName="overrideRightMargin")]
        public bool OverrideRightMargin {
            get { return _overrideRightMargin.Value; }
            set { _overrideRightMargin.Value = value; }
        }
        
        /// <summary>
        /// The four margin expressions are optional in the model and may be null; every method
        /// below checks for null before using one.
        /// </summary>
        [ModelProperty("MarginLeftInInch", Retention = RetentionType.Always, SdkName="marginLeftInInch", Optional=true)]
        public MicroflowExpression MarginLeftInInch {
            get { return _marginLeftInInch.Value; }
            set { _marginLeftInInch.Value = value; }
        }
        
        [ModelProperty("MarginRightInInch", Retention = RetentionType.Always, SdkName="marginRightInInch", Optional=true)]
        public MicroflowExpression MarginRightInInch {
            get { return _marginRightInInch.Value; }
            set { _marginRightInInch.Value = value; }
        }
        
        [ModelProperty("MarginTopInInch", Retention = RetentionType.Always, SdkName="marginTopInInch", Optional=true)]
        public MicroflowExpression MarginTopInInch {
            get { return _marginTopInInch.Value; }
            set { _marginTopInInch.Value = value; }
        }
        
        [ModelProperty("MarginBottomInInch", Retention = RetentionType.Always, SdkName="marginBottomInInch", Optional=true)]
        public MicroflowExpression MarginBottomInInch {
            get { return _marginBottomInInch.Value; }
            set { _marginBottomInInch.Value = value; }
        }
        
		/// <summary>
		/// Returns true when no template resolves, because there is nothing to compare. Otherwise
		/// the count of template parameters must equal the count of mappings, and each template key
		/// must match some mapping's WidgetName. For example, with keys {A, B}, mappings [A, B]
		/// pass, mappings [A, A] fail on B despite equal counts, and mappings [A] fail on the
		/// count.
		/// </summary>
		public bool CheckParameterMappingUpToDate () {
			DocumentTemplate template = DocumentTemplate;
			if (template == null)
				return true;
			var templateParameters = template.GetParameters();
			if (templateParameters.Keys.Count != parameterMappings.Count)
				return false;
			foreach (var pair in templateParameters) {
				if (!parameterMappings.Any(p => p.WidgetName.Equals(pair.Key)))
					return false;
			}
			return true;
		}

		/// <summary>
		/// Type a file variable must be usable as in Check: an object of the system file-document
		/// entity.
		/// </summary>
		public static DataType GetFileDocumentType ()
		{
			return DataType.Object (SystemModule.FileDocumentId);
		}

		/// <summary>
		/// Type a language variable must be usable as in Check when LanguageSetting is Variable: an
		/// object of the system language entity.
		/// </summary>
		public static DataType LANGUAGE_TYPE ()
		{
			return DataType.Object (SystemModule.LanguageId);
		}

		/// <summary>
		/// Validation order matters. The deprecation notice is added first on every call, then base
		/// checks, the file variable and the language variable. A missing template ends the check
		/// before margins and mappings are examined.
		/// </summary>
		public override void Check (IProblems problems)
		{
			problems.AddDeprecation (ProblemDescriptions.CW9514__DOCUMENT_TEMPLATES_ARE_DEPRECATED).At (this);
			base.Check(problems);
			// An empty name gets CE0411 and skips the scope lookup; a name that FindScopeVariable
			// cannot find adds no error here, and only a found variable of the wrong type adds
			// CE0412.
			if (FileVariableName == "") {
				problems.AddError(ProblemDescriptions.CE0411__NO_FILE_DOCUMENT_SELECTED).At(this);
			} else {
				Variable variable = Container.FindScopeVariable(FileVariableName);
				if (variable != null && !variable.DataType.CanBeUsedAs(this, GetFileDocumentType())) {
					problems.AddError(ProblemDescriptions.CE0412__VARIABLE_OF_TYPE_BUT_SHOULD_BE_OF_TYPE_FILEDOCUMENT_OR_SUB_ENTITY_THEREOF(FileVariableName, variable.DataType.ToString())).At(this);
				}
			}
			// The language variable is examined only in the Variable setting, so a stale name left
			// over from that mode is ignored under other settings.
			if(LanguageSetting == LanguageSettingType.Variable) {
				if (LanguageVariableName == "") {
					problems.AddError(ProblemDescriptions.CE0413__NO_LANGUAGE_SELECTED).At(this);
				} else {
					Variable variable2 = Container.FindScopeVariable(LanguageVariableName);
					if (variable2 != null && !variable2.DataType.CanBeUsedAs(this, LANGUAGE_TYPE())) {
						problems.AddError(ProblemDescriptions.CE0414__VARIABLE_OF_TYPE_BUT_SHOULD_BE_OF_TYPE_LANGUAGE_OR_SUB_ENTITY_THEREOF(LanguageVariableName, variable2.DataType.ToString())).At(this);
					}
				}
			}
			// Without a template the later steps would compare mappings against nothing, so the
			// method returns right after CE0415.
			if (DocumentTemplateId == null) {
				problems.AddError(ProblemDescriptions.CE0415__NO_TEMPLATE_SELECTED).At(this);
				return;
			}
			// A margin expression is validated only when its override flag is set, so an invalid
			// expression behind a cleared flag raises nothing.
			if (OverrideLeftMargin && MarginLeftInInch != null) {
				MarginLeftInInch.Check (Container, problems, "");
			}
			if (OverrideRightMargin && MarginRightInInch != null) {
				MarginRightInInch.Check (Container, problems, "");
			}
			if (OverrideTopMargin && MarginTopInInch != null) {
				MarginTopInInch.Check (Container, problems, "");
			}
			if (OverrideBottomMargin && MarginBottomInInch != null) {
				MarginBottomInInch.Check (Container, problems, "");
			}

			// The mismatch error is attached to both this action and the template, and returning
			// here skips the per-mapping checks, which would report against outdated parameters.
			if (!CheckParameterMappingUpToDate ()) {
				string parameterMappingsUpToDateParameter1 = Description.TypeAndName (DocumentTemplate, true, true);
				problems.AddError (ProblemDescriptions.CE0115__ARGUMENTS_PASSED_TO_DOCUMENT_DO_NOT_MATCH_EXPECTED_PARAMETERS_AND_NEED_TO_BE_REFRESHED (parameterMappingsUpToDateParameter1)).At (this).At (DocumentTemplate);
				return;
			}
			foreach (DocumentTemplateParameterMapping mapping in this.parameterMappings) {
				mapping.Check (problems);
			}
		}

		/// <summary>
		/// Builds one context from this action's scope variables with a decimal expected type and
		/// shares it across all four margins. Unlike Check, each non-null margin is postprocessed
		/// whether or not its override flag is set.
		/// </summary>
		public override void Postprocess() {
			base.Postprocess ();
			IMicroflowExpressionContext context = new MicroflowExpressionContext (this, base.ScopeVariables, DataType.Decimal);
			if (MarginLeftInInch != null) {
				MarginLeftInInch.PostProcess (context);	
			}

			if (MarginRightInInch != null) {
				MarginRightInInch.PostProcess (context);	
			}

			if (MarginTopInInch != null) {
				MarginTopInInch.PostProcess (context);	
			}

			if (MarginBottomInInch != null) {
				MarginBottomInInch.PostProcess (context);	
			}
		}

        /// <summary>
        /// Scalar settings start from the DEFAULT_ constants, the template id comes from the
        /// caller, and each margin starts as the expression "0". Every wrapper is bound to this
        /// instance.
        /// </summary>
        public GenerateDocumentAction(ActionActivity container, DocumentTemplateIdentifier documentTemplateId)
            : base(container)
        {
            _fileVariableName = new UndoAware<string>(this, DEFAULT_FILE_VARIABLE_NAME);
            _languageVariableName = new UndoAware<string>(this, DEFAULT_LANGUAGE_VARIABLE_NAME);
            _documentType = new UndoAware<TargetDocumentType>(this, DEFAULT_DOCUMENT_TYPE);
            _languageSetting = new UndoAware<LanguageSettingType>(this, DEFAULT_LANGUAGE_SETTING);
            _documentTemplateId = new UndoAware<DocumentTemplateIdentifier>(this, documentTemplateId);
            parameterMappings = new UndoAwareList<DocumentTemplateParameterMapping>(this);
            _overrideTopMargin = new UndoAware<bool>(this, DEFAULT_OVERRIDE_TOP_MARGIN);
            _overrideBottomMargin = new UndoAware<bool>(this, DEFAULT_OVERRIDE_BOTTOM_MARGIN);
            _overrideLeftMargin = new UndoAware<bool>(this, DEFAULT_OVERRIDE_LEFT_MARGIN);
            _overrideRightMargin = new UndoAware<bool>(this, DEFAULT_OVERRIDE_RIGHT_MARGIN);
            _marginLeftInInch = new UndoAware<MicroflowExpression>(this, MicroflowExpression.FromString("0"));
            _marginRightInInch = new UndoAware<MicroflowExpression>(this, MicroflowExpression.FromString("0"));
            _marginTopInInch = new UndoAware<MicroflowExpression>(this, MicroflowExpression.FromString("0"));
            _marginBottomInInch = new UndoAware<MicroflowExpression>(this, MicroflowExpression.FromString("0"));
        }

        /// <summary>
        /// Chains to the main constructor with a null template id, so CE0415 is reported until a
        /// template is assigned.
        /// </summary>
        [UsedImplicitly]
        private GenerateDocumentAction(ActionActivity container) : this(container, null) { }

        
        /// <summary>
        /// The file and language names are compared in an if/else chain, so at most one of them is
        /// renamed per call. Each mapping argument and non-null margin expression is replaced by
        /// the result of its own RenameVariable, and assignment goes through the undo-aware
        /// setters.
        /// </summary>
        public void RenameVariable(string oldName, string newName) {		
			if (FileVariableName == oldName){ FileVariableName = newName; }
			else if (LanguageVariableName == oldName){ LanguageVariableName = newName;}
			foreach (DocumentTemplateParameterMapping mapping in parameterMappings) {
				// Mappings whose argument is null are skipped, since there is no expression to
				// rewrite.
				if (mapping.Argument != null) {
					mapping.Argument = mapping.Argument.RenameVariable (oldName, newName);
				}
			}
			if (MarginLeftInInch != null) {
				MarginLeftInInch = MarginLeftInInch.RenameVariable (oldName, newName);
			}
			if (MarginRightInInch != null) {
				MarginRightInInch = MarginRightInInch.RenameVariable (oldName, newName);
			}
			if (MarginTopInInch != null) {
				MarginTopInInch = MarginTopInInch.RenameVariable (oldName, newName);
			}
			if (MarginBottomInInch != null) {
				MarginBottomInInch = MarginBottomInInch.RenameVariable (oldName, newName);
			}
		}
		
		/// <summary>
		/// Gathers names in order: file variable, language variable, mapping arguments, then
		/// margins. Duplicates are kept; with file "Doc" and one argument referring to Doc, the
		/// list holds "Doc" twice.
		/// </summary>
		public IList<string> GetUsedVariables() {
			List<string> usedVariables = new List<string> ();
 			// Empty names are left out, so an unselected file or language adds no entry.
 			if (FileVariableName != ""){ usedVariables.Add(FileVariableName); }
			if (LanguageVariableName != ""){ usedVariables.Add(LanguageVariableName); }		
			foreach (DocumentTemplateParameterMapping mapping in parameterMappings) {
				if (mapping.Argument != null) {
					usedVariables.AddRange(mapping.Argument.GetReferredVariables());
				}
			}
			// Margins count as used whenever non-null, regardless of the override flags.
			if (MarginLeftInInch != null) {
				usedVariables.AddRange (MarginLeftInInch.GetReferredVariables ());
			}
			if (MarginRightInInch != null) {
				usedVariables.AddRange (MarginRightInInch.GetReferredVariables ());
			}
			if (MarginTopInInch != null) {
				usedVariables.AddRange (MarginTopInInch.GetReferredVariables ());
			}
			if (MarginBottomInInch != null) {
				usedVariables.AddRange (MarginBottomInInch.GetReferredVariables ());
			}
			return usedVariables;
		}
		
		/// <summary>
		/// Both captions show the localized output type, and the template name is added only when
		/// an id is set. Text and context go through I18nWithContext under "Microflow activity".
		/// </summary>
		public override string GetCaption()
		{
			if (DocumentTemplateId != null) {
				return Localizations.I18nWithContext("Generate document {0} using template '{1}'", "Microflow activity", LocalizedEnumUtil.GetLocalizedCaption(DocumentType), DocumentTemplateId.Name);	
			} else {
				return Localizations.I18nWithContext("Generate document {0}", "Microflow activity", LocalizedEnumUtil.GetLocalizedCaption(DocumentType));
			}
		}
		
		
         /// <summary>
         /// The template id is passed to addUsage without a null check. Each non-null margin then
         /// reports its own references with a label naming that margin.
         /// </summary>
         public void CollectUsages(AddUsageCallback addUsage)
        {
            addUsage(this, DocumentTemplateId, "Document template");

			if (MarginLeftInInch != null) {
            	MarginLeftInInch.CollectUsages(addUsage, this, "Margin left in inch");
			}
			if (MarginRightInInch != null) {
            	MarginRightInInch.CollectUsages(addUsage, this, "Margin right in inch");
			}
			if (MarginTopInInch != null) {
            	MarginTopInInch.CollectUsages(addUsage, this, "Margin top in inch");
			}
			if (MarginBottomInInch != null) {
            	MarginBottomInInch.CollectUsages(addUsage, this, "Margin bottom in inch");
			}
        }

        /// <summary>
        /// Fixed key that the caller uses to look up this action's help page.
        /// </summary>
        public override string GetHelpPageName()
        {
            return "generate-document";
        }
    }
}
