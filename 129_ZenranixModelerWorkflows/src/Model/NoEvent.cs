/*
 * Represents the user-task event option that does nothing; its Check adds no problems, so choosing
 * it never produces errors.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
namespace Zenranix.Modeler.Workflows.Model
{
    [UIName("Do nothing")]
    [ModelClass("Workflows", "NoEvent", SdkName = "Workflows$NoEvent")]
    public sealed class NoEvent : UserTaskEvent
    {
        public override void Check(IProblems problems)
        {
        }

        public NoEvent(WorkflowActivity container)
            : base(container)
        {
        }
    }
}
