using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets;

/// <summary>
/// A stored option of a design property that the design property no longer offers.
/// </summary>
public sealed class MissingDesignPropertyOption(DesignPropertyValue value, string option) : IDesignPropertyError
{
    public DesignPropertyValue Value { get; } = value;

    public string Option { get; } = option;

    public bool IsWarning => false;

    public ProblemDescription ToProblem()
    {
        return new ProblemDescription(string.Empty, $"Design property '{Value.Key}' has option '{Option}', which the theme no longer offers.");
    }
}
