using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.WebUI.Forms.Widgets;

public interface IDesignPropertyError
{
    DesignPropertyValue Value { get; }

    ProblemDescription ToProblem();

    /// <summary>
    /// Errors are reported as errors unless an implementation overrides this.
    /// </summary>
    public bool IsWarning => false;
}
