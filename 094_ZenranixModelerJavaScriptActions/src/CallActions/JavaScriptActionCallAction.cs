/*
 * Models a nanoflow step that calls a JavaScript action. It stores four model properties: the
 * target action's identifier, the parameter mappings, whether the result is kept, and the output
 * variable name. The identifier is resolved again on every read of Action, so the return type,
 * caption and platform follow the target as it is now. The return type comes from the target's
 * declared type, with type parameters resolved against this call, and only a value-typed return
 * produces a variable definition. Validation and entity lookup for type parameters are handed to
 * CodeActionCallActionUtil.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.JavaScriptActions;
using Zenranix.Modeler.JavaActions.CallActions;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.ModelSDK.Client;
using DI = Zenranix.Modeler.Utility.DIContainer.ServiceLocator;
using Zenranix.Modeler.Microflows;
using Zenranix.Common;

namespace Zenranix.Modeler.JavaScriptActions.CallActions
{
	[ModelClass("Microflows", "JavaScriptActionCallAction", SdkName = "Microflows$JavaScriptActionCallAction")]
	[Microflows.Actions.AllowedFlows( Microflows.Actions.AllowedIn.Nanoflows )]
	[UIName("Call JavaScript action")]
	public sealed class JavaScriptActionCallAction : MicroflowAction, ICodeActionCallAction<JavaScriptAction, JavaScriptActionParameter, JavaScriptActionParameterMapping>
	{
		public const bool DEFAULT_USE_RETURN_VARIABLE = true;
		public const string DEFAULT_OUTPUT_VARIABLE_NAME = "";

		/// <summary>
		/// These are the backing stores for the stored properties below. The constructor creates
		/// each wrapper with this action as its owner and gives it a starting value.
		/// </summary>
		private readonly UndoAware<JavaScriptActionIdentifier> _javaScriptActionId;
		private readonly UndoAwareList<JavaScriptActionParameterMapping> parameterMappings;
		private readonly UndoAware<bool> _useReturnVariable;
		private readonly UndoAware<string> _outputVariableName;

		public ReadOnlyList<JavaScriptActionParameterMapping> ParameterMappings { get { return parameterMappings.ReadOnly(); } }
		/// <summary>
		/// The setter casts to JavaScriptActionIdentifier, so assigning any other Identifier
		/// subtype throws InvalidCastException. A null value passes through.
		/// </summary>
		public Identifier ActionId { get { return JavaScriptActionId; } set { JavaScriptActionId = (JavaScriptActionIdentifier) value; } }
		/// <summary>
		/// This is null whenever no identifier is set. Otherwise the identifier is resolved against
		/// this action each time the property is read.
		/// </summary>
		public JavaScriptAction Action => JavaScriptActionId?.Resolve(this);
		/// <summary>
		/// When UseReturnVariable is false this yields Void, whatever the target returns.
		/// </summary>
		public DataType ReturnType => !UseReturnVariable ? DataType.Void : DefaultReturnType;

		public DataType DefaultReturnType
		{
			get
			{
				var type = Action?.ReturnType;
				// A missing target, or a target with no return type, yields Unknown rather than
				// Void.
				if (type == null) return DataType.Unknown;
				return type.ResolveDataTypeBasedOnTypeParameters(tp =>
					CodeActionCallActionUtil.GetEntityIdForTypeParameter(this, Action, tp)
				);
			}
		}
		
		/// <summary>
		/// The pointer reads and writes VariableName, so a rename made through the definition lands
		/// in OutputVariableName. A new definition is built on every access.
		/// </summary>
		public VariableDefinition Variable => ReturnType.IsValue ? VariableDefinition.New(PointerUtil.New(() => VariableName, v => VariableName = v), ReturnType) : null;

		public string VariableName { get { return OutputVariableName; } set { OutputVariableName = value; } }

        public override IMicroflowExpressionContext CreateExpressionContext(params DataType[] expectedTypes)
		{
			// This returns null when GetMicroflow yields none. Otherwise it builds a context over
			// the variables in scope at this action.
			return GetMicroflow()?.CreateExpressionContext(ScopeVariables, expectedTypes);
		}

		public override void Check(IProblems problems)
		{
			CodeActionCallActionUtil.Check(this, problems);
		}

		public JavaScriptActionParameterMapping CreateParameterMapping(string parameterName, ICodeActionParameterValue value)
		{
			// The parameter identifier is built from the current JavaScriptActionId, so call this
			// only after the target has been assigned.
			return new JavaScriptActionParameterMapping(this, new JavaScriptActionParameterIdentifier(JavaScriptActionId, parameterName), value );
		}

		public void ClearParameterMappings()
		{
			parameterMappings.Clear();
		}

		public void AddParameterMapping( JavaScriptActionParameterMapping mapping )
		{
			parameterMappings.Add( mapping );
		}
		
		protected override bool? HasRuntimeSideEffect => null;

        /// <summary>
        /// The caption is chosen in order: the exposed action caption if the target resolves and is
        /// exposed, then the identifier's name if it is non-empty, then the base caption. An
        /// unresolved target named "Foo" is therefore captioned "Foo".
        /// </summary>
        public override string GetCaption()
		{
			var javaScriptAction = Action;
			if (javaScriptAction != null && javaScriptAction.IsExposedAsMicroflowAction)
			{
				return Localizations.NotI18n(javaScriptAction.MicroflowActionInfo.Caption);
			}
			else if (!string.IsNullOrEmpty( JavaScriptActionId?.Name ))
			{
				return Localizations.NotI18n( JavaScriptActionId.Name );
			}
			return base.GetCaption();
		}

		/// <summary>
		/// The rename is forwarded to every mapping. The output variable name itself is not changed
		/// here.
		/// </summary>
		public void RenameVariable(string oldName, string newName)
		{
			foreach (var parameterMapping in parameterMappings)
			{
				parameterMapping.RenameVariable(oldName, newName);
			}
		}

		public IList<string> GetUsedVariables()
		{
			// Variables are collected across all mappings in mapping order, and duplicates are
			// kept.
			return parameterMappings.SelectMany(pm=> pm.GetUsedVariables() ).ToList();
		}
		
		/// <summary>
		/// When the target does not resolve, DEFAULT_PLATFORM of JavaScriptAction (All) is used.
		/// </summary>
		public override SupportedPlatform SupportedPlatform => Action?.Platform ?? JavaScriptAction.DEFAULT_PLATFORM;

		/// <summary>
		/// A new call has no target, keeps its return value by default and has an empty output
		/// name.
		/// </summary>
		public JavaScriptActionCallAction(ActionActivity container) : base(container)
		{
			_javaScriptActionId = new UndoAware<JavaScriptActionIdentifier>(this, null);
			parameterMappings = new UndoAwareList<JavaScriptActionParameterMapping>(this);
			_useReturnVariable = new UndoAware<bool>(this, DEFAULT_USE_RETURN_VARIABLE);
			_outputVariableName = new UndoAware<string>(this, DEFAULT_OUTPUT_VARIABLE_NAME);
		}

		[ModelProperty("JavaScriptAction", RetentionType.Stored, SdkName = "javaScriptAction", Optional = true)]
		public JavaScriptActionIdentifier JavaScriptActionId
		{
			get => _javaScriptActionId.Value;
			set => _javaScriptActionId.Value = value;
		}

		/// <summary>
		/// This private property hands the live mutable list to model storage, while callers only
		/// see ParameterMappings, which is read-only.
		/// </summary>
		[ModelProperty("ParameterMappings", RetentionType.Stored, SdkName = "parameterMappings")]
		private IList<JavaScriptActionParameterMapping> ParameterMappingsStorage => parameterMappings;

		[ModelProperty("UseReturnVariable", RetentionType.Stored, SdkName = "useReturnVariable")]
		public bool UseReturnVariable { get => _useReturnVariable.Value; set => _useReturnVariable.Value = value; }

		[ModelProperty("OutputVariableName", RetentionType.Stored, SdkName = "outputVariableName")]
		public string OutputVariableName { get => _outputVariableName.Value; set => _outputVariableName.Value = value; }

		public void CollectUsages(AddUsageCallback addUsage)
		{
			// Exactly one usage is reported: the target identifier, which may be null.
			addUsage.Invoke( this, JavaScriptActionId, "Java script action");
		}
	}
}
