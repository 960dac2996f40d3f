using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.Actions
{
    /// <summary>
    /// The action of a container that does nothing; every button starts with it.
    /// </summary>
    [ModelClass("Forms", "NoClientAction", SdkName = "Pages$NoClientAction")]
    [UIName("Do nothing")]
    public sealed class DoNothingClientAction : ClientAction
    {
        public DoNothingClientAction(IActionContainer container) : base(container)
        {
        }

        protected override string ActionType => "doNothing";

        public override void Check(IProblems problems)
        {
            base.Check(problems);
            // A container that asks for an action is told that none is chosen.
            if (Container.GetActionConfig(this).WarnAboutNoAction)
                problems.AddWarning("No action is selected for {0}.", Description.Type(Container)).At(this);
        }
    }
}
