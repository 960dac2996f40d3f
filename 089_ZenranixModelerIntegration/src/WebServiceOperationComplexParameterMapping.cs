/*
 * Maps one complex request parameter of a web service call to either a microflow expression or an
 * export mapping plus its argument variable. It finds the parameter's description through the call
 * action's imported web service. Check validates the settings against that description, and the
 * rename and usage methods keep variable references in step with the microflow. All stored values
 * are undo-aware, so edits go through the undo system.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Integration;

/// <summary>
/// IWebServiceOperationParameterMapping subclass used for complex request handling.
/// </summary>
[ModelClass("Microflows", "WebServiceOperationComplexParameterMapping", SdkName = "Microflows$WebServiceOperationAdvancedParameterMapping")]
public sealed class WebServiceOperationComplexParameterMapping : WebServiceOperationParameterMapping
{
    /// <summary>
    /// Specifies the default name for the mapping argument variable.
    /// </summary>
    public const string DEFAULT_MAPPING_ARGUMENT_VARIABLE_NAME = "";
    /// <summary>
    /// Holds the undo-aware backing value of MappingId, which starts as null.
    /// </summary>
    private readonly UndoAware<ExportMappingIdentifier?> _mappingId;
    /// <summary>
    /// Holds the undo-aware backing value of MappingVariableName, which starts empty.
    /// </summary>
    private readonly UndoAware<string> _mappingArgumentVariableName;

    /// <inheritdoc />
    protected override IParameterInfo? FindParameterInfo()
    {
        // Yields null when the action has no imported web service. Otherwise the lookup uses the
        // action's service and operation names, this mapping's ParameterName, and whether the
        // container is a SOAP header.
        return this.WebServiceCallAction.ImportedWebService?.FindComplexParameter(this.WebServiceCallAction.ServiceName, this.WebServiceCallAction.OperationName, ParameterName, IsHeaderParameter);
    }

    /// <summary>
    /// Gets the mapping document.
    /// </summary>
    public IExportMapping MappingDocument
    {
        // Resolves MappingId again on every read. Check reads this only after confirming that
        // MappingId is not null.
        get { return MappingId.Resolve(this); }
    }

    /// <summary>
    /// Rename a variable.
    /// </summary>
    internal void RenameVariable(string oldName, string newName)
    {
        // The renamed expression is assigned back, so a null Argument stays null. The mapping
        // variable changes only on an exact name match.
        Argument = Argument?.RenameVariable(oldName, newName);
        if (MappingVariableName == oldName)
            MappingVariableName = newName;
    }

    /// <summary>
    /// Returns list of variables used within the request
    /// </summary>
    internal List<string> GetUsedVariables()
    {
        // Starts from the Argument's referred variables, or an empty list when there is no
        // Argument. It then appends MappingVariableName unless it is empty, and duplicates are not
        // removed.
        var usages = Argument is not null ? Argument.GetReferredVariables() : new();
        if (MappingVariableName != "")
            usages.Add(MappingVariableName);
        return usages;
    }

    /// <summary>
    /// The location label combines the part and the local name. For a header parameter whose local
    /// name is "amount", it reads "Header parameter 'amount'".
    /// </summary>
    internal void Check(IProblems problems)
    {
        var elementName = XmlSchemaUtil.GetLocalName(ParameterName);
        var location = (IsHeaderParameter ? "Header" : "Body") + " parameter '" + elementName + "'";
        // For a checked parameter whose description cannot be found, nothing is reported.
        if (IsChecked)
        {
            var parameterInfo = FindParameterInfo();
            if (parameterInfo is null)
                return;
            // A primitive parameter needs only an Argument, and the export mapping fields are
            // ignored.
            if (parameterInfo.IsPrimitive)
            {
                if (Argument is null)
                {
                    problems.AddError(ProblemDescriptions.CE0126__MISSING_VALUE(elementName)).At(this, location);
                    return;
                }
                Argument.Check(this, problems, location);
                return;
            }
            // A non-primitive parameter must name an export mapping.
            if (MappingId is null)
            {
                problems.AddError(ProblemDescriptions.CE0285__NO_EXPORT_MAPPING_SPECIFIED).At(this, location);
                return;
            }
            // This error does not return, so the parameter checks below still run. The error is
            // attached to both this mapping and the mapping document.
            if (!MappingDocument.CanBeUsedFor(parameterInfo))
                problems.AddError(ProblemDescriptions.CE0392__SHOULD_MAP_PARAMETER_OF_WEB_SERVICE(Description.TypeAndName(MappingDocument))).At(this, location).At(MappingDocument);
            // When the mapping takes a parameter, a variable name is required.
            if (MappingDocument.HasParameter)
            {
                if (MappingVariableName == "")
                {
                    problems.AddError(ProblemDescriptions.CE0393__NO_EXPORT_MAPPING_PARAMETER_SPECIFIED).At(this, location);
                    return;
                }
                // A name with no variable in scope is not reported here.
                var variable = WebServiceCallAction.ScopeVariables.FirstOrDefault(v => v.Name == MappingVariableName);
                if (variable is null)
                    return;
                // The chosen variable's data type must be usable as one of the mapping's parameter
                // data types.
                if (!DataTypeUtil.CanBeUsedAs(variable.DataType, this, MappingDocument.ParameterDataTypes))
                {
                    problems.AddError(ProblemDescriptions.CE0394__PARAMETER_OF_EXPORT_MAPPING_SHOULD_BE_OF_TYPE_BUT_OF_TYPE(MappingDocument.ParameterDataTypes.ToString(), variable.DataType.ToString())).At(this, location);
                    return;
                }
            }
            else if (MappingVariableName != "")
            {
                // A mapping without a parameter must leave MappingVariableName empty.
                problems.AddError(ProblemDescriptions.CE0395__EXPORT_MAPPING_PARAMETER_SPECIFIED_EVEN_THOUGH_IT_HAS_NO_PARAMETER).At(this, location);
                return;
            }
        }
        else
        {
            // An unchecked parameter is an error only when its description is found and it is not
            // optional.
            var parameterInfo = FindParameterInfo();
            if (parameterInfo is not null && !parameterInfo.IsOptional)
                problems.AddError(ProblemDescriptions.CE0396__CANNOT_BE_UNCHECKED_BECAUSE_IT_REQUIRED(location)).At(this, location);
        }
    }

    /// <summary>
    /// Creates an instance of this class.
    /// </summary>
    public WebServiceOperationComplexParameterMapping(ComplexRequestHandling container)
        : base(container)
    {
        _mappingId = new UndoAware<ExportMappingIdentifier?>(this, null, false);
        _mappingArgumentVariableName = new UndoAware<string>(this, DEFAULT_MAPPING_ARGUMENT_VARIABLE_NAME, false);
    }

    /// <summary>
    /// Creates an instance with its values given; they are set without undo steps of their own.
    /// </summary>
    public WebServiceOperationComplexParameterMapping(ComplexRequestHandling container, bool isChecked, string parameterName, MicroflowExpression? argument, ExportMappingIdentifier? mappingId, string mappingVariableName)
        : this(container)
    {
        // The values are set after this(container) has installed the defaults, so they overwrite
        // them.
        UndoManager.JustDo(this, () =>
        {
            IsChecked = isChecked;
            ParameterName = parameterName;
            Argument = argument;
            MappingId = mappingId;
            MappingVariableName = mappingVariableName;
        });
    }

    /// <summary>
    /// Gets or sets the mapping identifier.
    /// </summary>
    [ModelProperty("Mapping", RetentionType.Stored, SdkName = "mapping", Optional = true)]
    public ExportMappingIdentifier? MappingId
    {
        get { return _mappingId.Value; }
        set { _mappingId.Value = value; }
    }

    /// <summary>
    /// Gets or sets the variable name of the map-parameter of the mapping.
    /// </summary>
    [ModelProperty("MappingVariableName", RetentionType.Stored, SdkName = "mappingArgumentVariableName")]
    public string MappingVariableName
    {
        get { return _mappingArgumentVariableName.Value; }
        set { _mappingArgumentVariableName.Value = value; }
    }


    /// <inheritdoc />
    public override void CollectUsages(AddUsageCallback addUsage)
    {
        base.CollectUsages(addUsage);
        // The base call reports the Argument's usages first, then MappingId is added under the
        // property name "Mapping".
        addUsage(this, MappingId, "Mapping");
    }
}
