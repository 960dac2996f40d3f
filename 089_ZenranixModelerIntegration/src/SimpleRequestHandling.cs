using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Integration;

/// <summary>
/// RequestHandling subclass associated with microflow action CallWebService.
/// </summary>
[ModelClass("Microflows", "SimpleRequestHandling", SdkName = "Microflows$SimpleRequestHandling")]
public sealed class SimpleRequestHandling : RequestHandling
{
    /// <summary>
    /// Specifies the DEFAULT_NULL_VALUE_OPTION with a default value of NullValueOption.LeaveOutElement.
    /// </summary>
    public const NullValueOption DEFAULT_NULL_VALUE_OPTION = NullValueOption.LeaveOutElement;
    /// <summary>
    /// Kept in the operation's parameter order; CheckParameters compares this order against the
    /// operation's simple parameters position by position.
    /// </summary>
    private readonly UndoAwareList<WebServiceOperationSimpleParameterMapping> parameterMappings;
    private readonly UndoAware<NullValueOption> _nullValueOption;

    /// <summary>
    /// Gets the parameter mappings.
    /// </summary>
    public ReadOnlyList<WebServiceOperationSimpleParameterMapping> ParameterMappings
    {
        get { return parameterMappings.ReadOnly(); }
    }

    /// <summary>
    /// Clears the parameter mappings.
    /// </summary>
    public void ClearParameterMappings()
    {
        // Going through UndoManager.Do records the change as one undoable step under the given
        // label.
        UndoManager.Do(this, "clear parameter mappings", () => parameterMappings.Clear());
    }

    /// <summary>
    /// Adds a parameter mapping.
    /// </summary>
    public void AddParameterMapping(WebServiceOperationSimpleParameterMapping parameterMapping)
    {
        // The undo label here reads "clear parameter mappings" even though this adds one mapping.
        UndoManager.Do(this, "clear parameter mappings", () => parameterMappings.Add(parameterMapping));
    }

    /// <inheritdoc />
    public override void PostProcess()
    {
        // Each mapping rebinds its argument expression against the variables in scope of the
        // owning action.
        foreach (var parameterMapping in parameterMappings)
            parameterMapping.PostProcess(ScopeVariables);
    }

    /// <inheritdoc />
    public override void Check(IProblems problems)
    {

        // When the operation cannot be mapped simply, the mappings are not checked at all, so only
        // this error is reported.
        if (!OperationInfo.CanUseSimpleRequestMapping(IsSoapHeader))
        {
            problems.AddError(ProblemDescriptions.CE0369__CANNOT_USE_SIMPLE_REQUEST_AS_OPERATIONS_COMPLEX(this.RequestDescription, this.RequestDescription)).At(this);
            return;
        }
        // A mismatch in parameter paths stops checking, since per-mapping errors would refer to
        // stale parameters.
        if (!CheckParameters(OperationInfo))
        {
            problems.AddError(ProblemDescriptions.CE0178__PARAMETER_MAPPING_NEEDS_TO_BE_REFRESHED(this.RequestDescription.UpperCaseFirst())).At(this);
            return;
        }
        foreach (var parameterMapping in parameterMappings)
            parameterMapping.Check(problems);
    }

    /// <inheritdoc />
    public override void RenameVariable(string oldName, string newName)
    {
        foreach (var parameterMapping in parameterMappings)
            parameterMapping.RenameVariable(oldName, newName);
    }

	/// <inheritdoc />
	public override void CollectVariableUsages(List<string> usages)
	{
		foreach (var parameterMapping in parameterMappings)
		{
			usages.AddRange(parameterMapping.GetUsedVariables());
		}
	}
	
	/// <summary>
    /// Verifies if the parameters match the supplied operationInfo.
    /// </summary>
    /// <param name="operationInfo">The operation info.</param>
    /// <returns>True if the parameters match.</returns>
    public bool CheckParameters(IOperationInfo operationInfo)
    {
        // Order and count both matter: operation parameters (a, b) against mappings (b, a) or (a)
        // returns false. With no parameters and no mappings the result is true.
        return operationInfo.GetSimpleParameters(IsSoapHeader).ToList().Select(p => p.Path).SequenceEqual(parameterMappings.Select(p => p.ParameterPath));
    }

    public SimpleRequestHandling(MicroflowAction container)
        : base(container)
    {
        parameterMappings = new UndoAwareList<WebServiceOperationSimpleParameterMapping>(this);
        // New handlings leave out null elements by default, matching DEFAULT_NULL_VALUE_OPTION.
        _nullValueOption = new UndoAware<NullValueOption>(this, NullValueOption.LeaveOutElement, false);
    }

    /// <summary>
    /// Parameter mappings. Used by serialization only.
    /// </summary>
    [ModelProperty("ParameterMappings", RetentionType.Stored, SdkName = "parameterMappings")]
    private IList<WebServiceOperationSimpleParameterMapping> ParameterMappingsStorage
    {
        get { return parameterMappings; }
    }

    /// <summary>
    /// Gets or sets the act when a null value is encountered
    /// </summary>
    [ModelProperty("NullValueOption", RetentionType.Stored, SdkName = "nullValueOption")]
    public NullValueOption NullValueOption
    {
        get { return _nullValueOption.Value; }
        set { _nullValueOption.Value = value; }
    }

    /// <summary>
    /// Get the help page for associated for the owning action
    /// </summary>
    public override string GetHelpPageName()
    {
        return "call-web-service-action";
    }
}
