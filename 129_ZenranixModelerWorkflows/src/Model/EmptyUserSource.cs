/*
 * A user source meaning "no assignment". Its Check adds no problems, so choosing it never produces
 * a validation error from the source itself.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Workflows.Model;

[UINameAttribute("No assignment")]
[ModelClass("Workflows", "EmptyUserSource", SdkName = "Workflows$EmptyUserSource")]
public sealed class EmptyUserSource : UserSource
{
    public EmptyUserSource(WorkflowActivity container) : base(container)
    {
    }

    public override void Check(IProblems problems)
    {
    }
}
