/*
 * Keeps a workflow activity's boundary events in an undo-aware list exposed as a public model
 * property. Its Check runs only the shared boundary-event check. The activity also supplies a name
 * prefix and a help page name. A nested identifier type pairs the workflow's identifier with the
 * activity's Name and is parsed from text through module and workflow identifier types.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Workflows.Model
{
    [UINameAttribute("Wait for notification")]
    [ModelClass("Workflows", "WaitForNotificationActivity", SdkName = "Workflows$WaitForNotificationActivity")]
    public sealed class WaitForNotificationActivity : WorkflowActivity, IIdentifiable, IBoundaryEventContainer
    {
        readonly UndoAwareList<BoundaryEvent> boundaryEvents;

        public override string GetNamePrefix()
        {
            return "waitForNotification";
        }

        Identifier IIdentifiable.Identifier => Identifier;

        /// <summary>
        /// A new identifier instance is created on every access, from the workflow's identifier and
        /// the current Name.
        /// </summary>
        internal WaitForNotificationActivityIdentifier Identifier => new WaitForNotificationActivityIdentifier(GetWorkflow().Identifier, Name);

        internal override void Check(IProblems problems)
        {
            // Only the boundary-event rules are reported; base.Check is not called here.
            this.CheckBoundaryEvents(problems);
        }

        public WaitForNotificationActivity(Flow container) : base(container)
        {
            // Boundary events added or removed through this list go through the undo-aware wrapper
            // owned by this activity.
            this.boundaryEvents = new UndoAwareList<BoundaryEvent>(this);
        }

        /// <summary>
        /// Gets the BoundaryEvents of the wait for notification activity.
        /// </summary>
        [ModelProperty("BoundaryEvents", SdkName = "boundaryEvents", RetentionType = RetentionType.ExceptClone, IsPublic = true)]
        public IList<BoundaryEvent> BoundaryEvents
        {
            get
            {
                return this.boundaryEvents;
            }
        }

        public override string GetHelpPageName()
        {
            return "wait-for-notification";
        }
    }

    public class WaitForNotificationActivityIdentifier : IdentifierWithParent<WaitForNotificationActivityIdentifier, WaitForNotificationActivity, Workflow>
    {
        public WaitForNotificationActivityIdentifier(WorkflowIdentifier parentId, string name) : base(parentId, name) {}

        [FromStorage]
        public static WaitForNotificationActivityIdentifier FromString(string text)
        {
            return FromString<WaitForNotificationActivityIdentifier>(text, typeof(ModuleIdentifier), typeof(WorkflowIdentifier));
        }

        protected override IEnumerable<WaitForNotificationActivity> GetObjectsInSameScope(Workflow parent)
        {
            // The identifier scope is every WaitForNotificationActivity in the workflow, not a
            // single flow.
            return parent.GetAllStorageObjects<WaitForNotificationActivity>();
        }
    }
}
