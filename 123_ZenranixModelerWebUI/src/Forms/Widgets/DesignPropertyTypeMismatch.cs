using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.PageTemplates;

namespace Zenranix.Modeler.WebUI.Forms.Widgets;

/// <summary>
/// A stored design property value of another kind than its design property (e.g. a toggle value
/// for a drop-down property).
/// </summary>
public sealed class DesignPropertyTypeMismatch(DesignPropertyValue value, DesignPropertyType expectedType, AbstractDesignPropertyValue actualValue) : IDesignPropertyError
{
    public DesignPropertyValue Value { get; } = value;

    public DesignPropertyType ExpectedType { get; } = expectedType;

    public AbstractDesignPropertyValue ActualValue { get; } = actualValue;

    public bool IsWarning => false;

    public ProblemDescription ToProblem()
    {
        return new ProblemDescription(string.Empty, $"Design property '{Value.Key}' is of type {ExpectedType}, but its value is a {ActualValue?.GetCaption() ?? "missing"} value.");
    }
}
