using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using System.Collections.Generic;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration;

/// <summary>
/// IWebServiceOperationParameterMapping subclass used for simple request handling.
/// </summary>
[ModelClass("Microflows", "WebServiceOperationSimpleParameterMapping", SdkName = "Microflows$WebServiceOperationSimpleParameterMapping")]
public sealed class WebServiceOperationSimpleParameterMapping : WebServiceOperationParameterMapping
{
    private readonly UndoAware<IElementPath?> _parameterPath;

    /// <inheritdoc />
    protected override IParameterInfo? FindParameterInfo()
    {
        // Null when no imported web service is set, when the reference does not resolve, or when
        // no parameter has this path.
        return this.WebServiceCallAction.ImportedWebServiceId?.Resolve(this)?.FindSimpleParameter(this.WebServiceCallAction.ServiceName, this.WebServiceCallAction.OperationName, ParameterPath, IsHeaderParameter);
    }

    /// <summary>
    /// Rename a variable.
    /// </summary>
    internal void RenameVariable(string oldName, string newName)
    {
        this.Argument = this.Argument?.RenameVariable(oldName, newName);
    }

    /// <summary>
    /// Returns list of variables used within the request
    /// </summary>
    internal IEnumerable<string> GetUsedVariables()
    {
        // A new empty list is returned when there is no argument, so callers can add to the
        // result.
        return Argument is null ? new List<string>() : Argument.GetReferredVariables();
    }

    internal void Check(IProblems problems)
    {
        // Assumes a parameter path has been set; a null path throws here.
        var elementName = XmlElementPathStepUtil.GetElementName(ParameterPath.LastStep);
        var location = (IsHeaderParameter ? "Header" : "Body") + " parameter '" + elementName + "'";
        if (IsChecked)
        {
            // Checked parameters need an expression. It is validated regardless of whether the
            // parameter exists.
            if (Argument is null)
            {
                problems.AddError(ProblemDescriptions.CE0126__MISSING_VALUE(elementName)).At(this, location);
                return;
            }
            Argument.Check(this, problems, location);
            return;
        }

        var parameterInfo = FindParameterInfo();
        // A parameter that cannot be found is not reported here, since CheckParameters on the
        // owner already catches that.
        if (parameterInfo is not null && !parameterInfo.IsOptional)
            problems.AddError(ProblemDescriptions.CE0396__CANNOT_BE_UNCHECKED_BECAUSE_IT_REQUIRED(location)).At(this, location);
    }

    /// <summary>
    /// Creates an instance of this class.
    /// </summary>
    public WebServiceOperationSimpleParameterMapping(SimpleRequestHandling container)
        : base(container)
    {
        _parameterPath = new UndoAware<IElementPath?>(this, null, false);
    }

    /// <summary>
    /// Gets or sets the path of the parameter inside the XML request (as specified in the web service description).
    /// </summary>
    [ModelProperty("ParameterPath", RetentionType.Stored, SdkName = "parameterPath", Optional = true)]
    public IElementPath? ParameterPath
    {
        get { return _parameterPath.Value; }
        set { _parameterPath.Value = value; }
    }

}
