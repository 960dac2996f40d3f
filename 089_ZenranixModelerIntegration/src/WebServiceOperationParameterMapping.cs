using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using System.Collections.Generic;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.Integration;

/// <summary>
/// Abstract IWebServiceOperationParameterMapping subclass used for request handling.
/// </summary>
[ModelClass("Microflows", "WebServiceOperationParameterMapping", SdkName = "Microflows$WebServiceOperationParameterMapping")]
public abstract class WebServiceOperationParameterMapping : DocumentObject<RequestHandling>, IWebServiceOperationParameterMapping, IHasUsages
{
    /// <summary>
    /// Specifies whether a complex parameter mapping is checked by default or not.
    /// </summary>
    public const bool DEFAULT_IS_CHECKED = true;
    /// <summary>
    /// Specifies the default name for a complex parameter, which is empty.
    /// </summary>
    public const string DEFAULT_PARAMETER_NAME = "";

    private readonly UndoAware<bool> _isChecked;
    private readonly UndoAware<string> _parameterName;
    private readonly UndoAware<MicroflowExpression?> _argument;

    /// <summary>
    /// Looks for a parameter info.
    /// </summary>
    protected abstract IParameterInfo? FindParameterInfo();

    /// <summary>
    /// Every derived getter looks the parameter up again on each call. When it is not found:
    /// Unknown, false, or -1.
    /// </summary>
    private PrimitiveType GetXmlPrimitiveType()
    {
        return FindParameterInfo()?.PrimitiveType ?? PrimitiveType.Unknown;
    }

    private bool GetNillable()
    {
        var parameterInfo = FindParameterInfo();
        return parameterInfo is not null && parameterInfo.Nillable;
    }

    private bool GetIsOptional()
    {
        var parameterInfo = FindParameterInfo();
        return parameterInfo is not null && parameterInfo.IsOptional;
    }

    private bool GetIsXmlAttribute()
    {
        var parameterInfo = FindParameterInfo();
        return parameterInfo is not null && parameterInfo.IsXmlAttribute;
    }

    private int GetMaxLength()
    {
        // -1 means no value is known, either because the parameter was not found or because it has
        // none.
        return FindParameterInfo()?.MaxLength ?? -1;
    }

    private int GetFractionDigits()
    {
        return FindParameterInfo()?.FractionDigits ?? -1;
    }

    private int GetTotalDigits()
    {
        return FindParameterInfo()?.TotalDigits ?? -1;
    }

    /// <summary>
    /// Gets a value indicating whether it is a header parameter.
    /// </summary>
    protected bool IsHeaderParameter
    {
        // Header versus body comes from the owning handling, not from the mapping itself.
        get { return Container.IsSoapHeader; }
    }

    /// <summary>
    /// Gets the webservice call action.
    /// </summary>
    protected WebServiceCallAction? WebServiceCallAction
    {
        // Null when the handling is owned by some other kind of action. Subclasses dereference it
        // without a check.
        get { return Container.Container as WebServiceCallAction; }
    }

    internal void PostProcess(IEnumerable<Variable> scopeVariables)
    {
        // A mapping with no expression has nothing to bind.
        if (Argument is null)
            return;
        var context = new MicroflowExpressionContext(this, scopeVariables, System.Array.Empty<DataType>());
        var parameterInfo = this.FindParameterInfo();
        if (parameterInfo is not null)
            context.ExpectedTypes.Add(parameterInfo.PrimitiveType.ToDataType());
        context.ExpectedTypes.Add(DataType.String);
        Argument.PostProcess(context);
    }

    /// <summary>
    /// Protected constructor.
    /// </summary>
    protected WebServiceOperationParameterMapping(RequestHandling container)
        : base(container)
    {
        // New mappings start checked, with an empty name and no argument.
        _isChecked = new UndoAware<bool>(this, DEFAULT_IS_CHECKED, false);
        _parameterName = new UndoAware<string>(this, DEFAULT_PARAMETER_NAME, false);
        _argument = new UndoAware<MicroflowExpression?>(this, null, false);
    }

    /// <summary>
    /// Gets or sets whether the parameter is checked.
    /// If not checked, the parameter will be skipped.
    /// </summary>
    [ModelProperty("IsChecked", RetentionType.Stored, SdkName = "isChecked")]
    public bool IsChecked
    {
        get { return _isChecked.Value; }
        set { _isChecked.Value = value; }
    }

    /// <summary>
    /// Gets or sets the parameter name as specified by the web service description.
    /// </summary>
    [ModelProperty("ParameterName", RetentionType.Stored, SdkName = "parameterName")]
    public string ParameterName
    {
        get { return _parameterName.Value; }
        set { _parameterName.Value = value; }
    }

    /// <summary>
    /// Gets or sets the microflow expression.
    /// </summary>
    [ModelProperty("Argument", RetentionType.Stored, SdkName = "argument", Optional = true)]
    public MicroflowExpression? Argument
    {
        get { return _argument.Value; }
        set { _argument.Value = value; }
    }

    /// <summary>
    /// Gets the xml primitive type for this parameter.
    /// </summary>
    [ModelProperty("XmlPrimitiveType", RetentionType.Unstored, SdkName = "xmlPrimitiveType")]
    private PrimitiveType XmlPrimitiveType
    {
        // Unstored property computed from the imported service description on each read, so it is
        // never saved with the model.
        get
        {
            return GetXmlPrimitiveType();
        }
    }

    /// <summary>
    /// Gets the nillable.
    /// </summary>
    [ModelProperty("Nillable", RetentionType.Unstored, SdkName = "nillable")]
    private bool Nillable
    {
        get
        {
            return GetNillable();
        }
    }

    /// <summary>
    /// Gets the is optional.
    /// </summary>
    [ModelProperty("IsOptional", RetentionType.Unstored, SdkName = "isOptional")]
    private bool IsOptional
    {
        get
        {
            return GetIsOptional();
        }
    }

    /// <summary>
    /// Gets the is xml attribute.
    /// </summary>
    [ModelProperty("IsXmlAttribute", RetentionType.Unstored, SdkName = "isXmlAttribute")]
    private bool IsXmlAttribute
    {
        get
        {
            return GetIsXmlAttribute();
        }
    }

    /// <summary>
    /// Gets the maximum length.
    /// </summary>
    [ModelProperty("MaxLength", RetentionType.Unstored, SdkName = "maxLength")]
    private int MaxLength
    {
        get
        {
            return GetMaxLength();
        }
    }

    /// <summary>
    /// Gets the fraction digits.
    /// </summary>
    [ModelProperty("FractionDigits", RetentionType.Unstored, SdkName = "fractionDigits")]
    private int FractionDigits
    {
        get
        {
            return GetFractionDigits();
        }
    }

    /// <summary>
    /// Gets the total digits.
    /// </summary>
    [ModelProperty("TotalDigits", RetentionType.Unstored, SdkName = "totalDigits")]
    private int TotalDigits
    {
        get
        {
            return GetTotalDigits();
        }
    }

    /// <inheritdoc />
    public virtual void CollectUsages(AddUsageCallback addUsage)
    {
        // Only the argument expression carries usages here; subclasses add their own.
        if (Argument is not null)
            Argument.CollectUsages(addUsage, this, "Argument");
    }
}
