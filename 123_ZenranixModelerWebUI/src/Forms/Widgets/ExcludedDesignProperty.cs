using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.WebUI.Forms.Widgets;

/// <summary>
/// A stored design property value whose design property, defined in one module, is excluded by
/// another module; reported as a warning.
/// </summary>
public sealed class ExcludedDesignProperty(DesignPropertyValue value, IModule definedIn, IModule excludedBy) : IDesignPropertyError
{
    public DesignPropertyValue Value { get; } = value;

    public IModule DefinedIn { get; } = definedIn;

    public IModule ExcludedBy { get; } = excludedBy;

    public bool IsWarning => true;

    public ProblemDescription ToProblem()
    {
        var definedIn = DefinedIn == null ? "" : $" of module '{DefinedIn.Name}'";
        return new ProblemDescription(string.Empty, $"Design property '{Value.Key}'{definedIn} is excluded by module '{ExcludedBy?.Name}'.");
    }
}
