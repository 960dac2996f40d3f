using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.WebUI.Forms.Widgets;

public interface IDesignPropertyError
{
    DesignPropertyValue Value { get; }

    ProblemDescription ToProblem();

    /// <summary>
    /// Errors are reported as errors unless an implementation answers true (no default body: the
    /// net48 runtime has no default interface implementations).
    /// </summary>
    bool IsWarning { get; }
}
