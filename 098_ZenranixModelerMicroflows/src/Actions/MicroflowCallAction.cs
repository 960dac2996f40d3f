/*
 * Models an action that calls another microflow and can store the callee's result in a variable.
 * The action owns one MicroflowCall: the constructor creates it, and the setter re-parents any
 * replacement to this action. Whether the result is stored, and under what name, are kept in
 * UndoAware values with their defaults. Variable, HasReturnVariable, the design-time runtime name
 * and Check all combine UseReturnVariable, OutputVariableName and the callee's return type. Check
 * adds extra rules when the call has a queue set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Queues;

namespace Zenranix.Modeler.Microflows.Actions;

[ModelClass("Microflows", "MicroflowCallAction", SdkName = "Microflows$MicroflowCallAction")]
[UIName("Microflow call")]
[AllowedFlows(AllowedIn.Microflows | AllowedIn.Rules | AllowedIn.Nanoflows)]
public sealed class MicroflowCallAction : MicroflowAction, IMaybeVariableSource, IUseVariable, ICallAction<MicroflowCall>, ICallActionWithReturnValue, ICanBeQueued
{
	public const bool DEFAULT_USE_RETURN_VARIABLE = true;

	public const string DEFAULT_OUTPUT_VARIABLE_NAME = "";

	private MicroflowCall microflowCall;

	/// <summary>
	/// Created in the constructor with this action as owner and DEFAULT_USE_RETURN_VARIABLE as the
	/// starting value.
	/// </summary>
	private readonly UndoAware<bool> _useReturnVariable;

	private readonly UndoAware<string> _outputVariableName;

	public VariableDefinition Variable
	{
		get
		{
			// When no result is stored, or the callee returns no value, there is no variable
			// definition and the getter returns null.
			if (!UseReturnVariable)
			{
				return null;
			}

			var returnType = DocumentCallUtil.GetCalleeReturnType(MicroflowCall);
			if (!returnType.IsValue)
			{
				return null;
			}

			// The pointer reads and writes OutputVariableName, so a rename made through the
			// definition goes through the UndoAware property.
			return VariableDefinition.New(PointerUtil.New(() => OutputVariableName, v => OutputVariableName = v), returnType);
		}
	}

	string ICallActionWithReturnValue.VariableName
	{
		get
		{
			return OutputVariableName;
		}
		set
		{
			OutputVariableName = value;
		}
	}

	[ModelProperty("MicroflowCall", RetentionType.Copy, SdkName = "microflowCall")]
	public MicroflowCall MicroflowCall
	{
		get
		{
			return microflowCall;
		}
		set
		{
			// Null is rejected because the action must always have a call. An accepted value gets
			// this action as its Container.
			if (value == null)
			{
				throw new ArgumentNullException("value");
			}

			microflowCall = value;
			value.Container = this;
		}
	}

	[ModelProperty("UseReturnVariable", RetentionType.Default, SdkName = "useReturnVariable")]
	public bool UseReturnVariable
	{
		get
		{
			return _useReturnVariable.Value;
		}
		set
		{
			_useReturnVariable.Value = value;
		}
	}

	[ModelProperty("ResultVariableName", RetentionType.Default, SdkName = "outputVariableName")]
	public string OutputVariableName
	{
		get
		{
			return _outputVariableName.Value;
		}
		set
		{
			_outputVariableName.Value = value;
		}
	}

	/// <summary>
	/// Shares the model name ResultVariableName with OutputVariableName but uses Design retention.
	/// It is computed, so it is null whenever no result is kept.
	/// </summary>
	[ModelProperty("ResultVariableName", RetentionType.Design, SdkName = "outputVariableNameRuntime")]
	private string OutputVariableNameRuntime => GetOutputVariableNameRuntime();

	public override void Check(IProblems problems)
	{
		base.Check(problems);
		DocumentCallUtil.Check(microflowCall, GetMicroflow(), Container, problems);
		// Queue rules apply only when a queue id is set and the callee's id and microflow are both
		// present.
		if (MicroflowCall.QueueSettings?.QueueId != null && MicroflowCall.MicroflowId != null && MicroflowCall.Microflow != null)
		{
			// Maps each parameter to an unsupported-type label and removes duplicates. Two list
			// parameters, for example, produce one "List of objects".
			var unsupportedParams = MicroflowCall.Microflow.GetParameters()
				.Select(param => QueueHelpers.UnsupportedMicroflowParameterType(((ICallableDocumentParameter)param).Type, this))
				.Where(id => id.HasValue)
				.Select(id => id.Value).Distinct().ToList();
			if (unsupportedParams.Count > 0)
			{
				problems.AddError(ProblemDescriptions.CE7032__PARAMETER_TYPE_IS_NOT_SUPPORTED_FOR_MICROFLOWS_TO_BE_EXECUTED_IN_BACKGROUND(
					StringUtil.CommasAnd(unsupportedParams, " and "))
				).At(this);
			}
			// A microflow run in the background must return void.
			if (!MicroflowCall.Microflow.ReturnType.IsVoid)
			{
				problems.AddError(ProblemDescriptions.CE7033__RETURN_TYPE_SHOULD_BE_VOID_FOR_MICROFLOWS_TO_BE_EXECUTED_IN_BACKGROUND).At(this);
			}
			if (MicroflowCall.QueueSettings?.Retry != null)
			{
				QueueHelpers.CheckRetry(this, problems, MicroflowCall.QueueSettings?.Retry);
			}
		}

		// A name is required only when the result is used and the callee actually returns a value.
		if (UseReturnVariable && string.IsNullOrEmpty(OutputVariableName) && DocumentCallUtil.GetCalleeReturnType(MicroflowCall).IsValue)
		{
			problems.AddError(ProblemDescriptions.CE0112__VARIABLE_NAME_PROPERTY_REQUIRED__MICROFLOWCALLACTION).At(this);
		}
	}

	public MicroflowCallAction(ActionActivity container)
		: base(container)
	{
		microflowCall = new MicroflowCall(this);
		_useReturnVariable = new UndoAware<bool>(this, DEFAULT_USE_RETURN_VARIABLE);
		_outputVariableName = new UndoAware<string>(this, DEFAULT_OUTPUT_VARIABLE_NAME);
	}

	public void RenameVariable(string oldName, string newName)
	{
		microflowCall.RenameVariable(oldName, newName);
	}

	public IList<string> GetUsedVariables()
	{
		return microflowCall.GetUsedVariables();
	}

	public override LocalizableString GetCaption()
	{
		// Caption priority: the exposed action caption first, then the callee id's name, then the
		// generic localized "Call microflow".
		if (microflowCall.Microflow != null && microflowCall.Microflow.IsExposedAsMicroflowAction)
		{
			return Localizations.NotI18n(microflowCall.Microflow.MicroflowActionInfo.Caption);
		}

		if (!string.IsNullOrEmpty(microflowCall.MicroflowId?.Name))
		{
			return Localizations.NotI18n(microflowCall.MicroflowId.Name);
		}

		return Localizations.I18nWithContext("Call microflow", LocalizationContext);
	}

	public bool HasReturnVariable
	{
		get
		{
			// Stricter than UseReturnVariable alone, because an empty name counts as no variable.
			return UseReturnVariable && !string.IsNullOrEmpty(OutputVariableName);
		}
	}

	private string GetOutputVariableNameRuntime()
	{
		if (!UseReturnVariable || DocumentCallUtil.GetCalleeReturnType(MicroflowCall).IsVoid)
		{
			return null;
		}

		return OutputVariableName;
	}

	protected override bool? HasRuntimeSideEffect => false;

	protected override bool AllowContinueErrorHandling => true;

	public MicroflowCall DocumentCall => MicroflowCall;

	IDocumentCall ICallAction.DocumentCall => MicroflowCall;

	QueueSettings ICanBeQueued.QueueSettings
	{
		get
		{
			return MicroflowCall.QueueSettings;
		}
		set
		{
			MicroflowCall.QueueSettings = value;
		}
	}

	public override void OnPostInsert()
	{
		base.OnPostInsert();
		// Refreshes the call's parameter mappings once the action has been inserted.
		CallActionParameterMappingUpdater.UpdateStatic(DocumentCall);
	}

	public override string GetHelpPageName()
	{
		return "microflow-call";
	}
}
