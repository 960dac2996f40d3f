using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets;

/// <summary>
/// A stored design property value whose key is no design property of the theme that applies to
/// the element.
/// </summary>
public sealed class UnsupportedDesignProperty(DesignPropertyValue value) : IDesignPropertyError
{
    public DesignPropertyValue Value { get; } = value;

    public bool IsWarning => false;

    public ProblemDescription ToProblem()
    {
        return new ProblemDescription(string.Empty, $"Design property '{Value.Key}' is not supported by the theme for this element.");
    }
}
