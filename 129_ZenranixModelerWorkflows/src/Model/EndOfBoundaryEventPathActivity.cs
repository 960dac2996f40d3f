/*
 * A marker activity that closes the flow of a boundary event path. Its check accepts it only as
 * the last activity of a flow whose container is a BoundaryEvent. Anywhere else, it reports
 * CE6692.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Workflows.Model;

[ModelClass("Workflows", "EndOfBoundaryEventPathActivity", SdkName = "Workflows$EndOfBoundaryEventPathActivity")]
public sealed class EndOfBoundaryEventPathActivity : WorkflowActivity, IDescribable
{
    public EndOfBoundaryEventPathActivity(Flow container) : base(container)
    {
    }

    public override string GetNamePrefix() => "endOfBoundaryEventPath";

    public LocalizableString GetCustomDescription(DescriptionType descriptionType) => "End of boundary path";

    internal override void Check(IProblems problems)
    {
        base.Check(problems);
        // Compares by reference with the final activity of the containing flow.
        var isLast = this.Container!.Activities.Last() == this;
        var isInBoundaryFlow = this.Container.Container is BoundaryEvent;
        // Both conditions must hold. For example, the last activity of the main workflow flow
        // fails the boundary test and gets the error.
        if (isLast && isInBoundaryFlow)
        {
            return;
        }
        problems.AddError(ProblemDescriptions.CE6692__END_OF_BOUNDARY_EVENT_SHOULD_BE_LAST_IN_BOUNDARY_FLOW).At(this);
    }
}
