/*
 * Defines the edit dialog for a loop activity, letting the user switch between a list loop and a
 * while loop and edit the active one. The constructor builds both possible sources up front,
 * reusing the activity's current source where it is of that kind. Switching the loop type combo
 * therefore just assigns one of the two prepared objects. CollectControls and OnOKPressed both
 * dispatch on the activity's current source to the matching form part, and any other source kind
 * throws.
 */
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using System;

namespace Zenranix.Modeler.Microflows.Loops
{
    class LoopedActivityForm : DefaultFormSpec
    {
        private readonly LoopedActivity activity;
        private readonly IterableList iterableList;
        private readonly ListLoopFormPart listLoopFormPart;
        private readonly WhileLoopCondition whileLoopCondition;
        private readonly WhileLoopFormPart whileLoopFormPart;

        public LoopedActivityForm(LoopedActivity activity)
        {
            this.activity = activity;
            // The source kind not currently in use is created new, so switching to it in the
            // dialog starts from a freshly constructed object.
            iterableList = (activity.LoopSource as IterableList) ?? new IterableList(activity);
            listLoopFormPart = new ListLoopFormPart(activity, iterableList);
            whileLoopCondition = (activity.LoopSource as WhileLoopCondition) ?? new WhileLoopCondition(activity);
            whileLoopFormPart = new WhileLoopFormPart(whileLoopCondition);
        }

        public override string Title
        {
            get { return "Edit Loop"; }
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            var inputGrp = grp.AddGroupBox("Input");
            var commonGrp = grp.AddGroupBox("Common");
            // The combo lists the two prepared instances, each labelled by its type's description;
            // choosing one replaces the activity's loop source.
            inputGrp.AddComboBox("Loop type", new LoopSource[] { iterableList, whileLoopCondition }, r => Description.Type(r.GetType()))
                .Get(() => activity.LoopSource)
                .Set(v => activity.LoopSource = v);
            // The controls shown depend on the loop source at the moment the form's controls are
            // collected.
            switch (activity.LoopSource)
            {
                case IterableList list:
                    listLoopFormPart.CollectControls(grp, inputGrp);
                    // List loops show the common group in the form only; while loops, whose
                    // condition it holds, in the form and the properties pane.
                    commonGrp.WithTarget(Target.Form);
                    break;
                case WhileLoopCondition condition:
                    whileLoopFormPart.CollectControls(grp, commonGrp);
                    commonGrp.WithTarget(Target.Both);
                    break;
                default:
                    throw new InvalidOperationException();
            }
            // The error handling choices come from the activity and are shown in the form only.
            commonGrp.AddComboBoxEnum("Error handling type", activity.GetAllowedErrorHandlingTypes().ToList()).Target(Target.Form)
                .Get(() => activity.ErrorHandlingType)
                .Set(v => activity.ErrorHandlingType = v);
        }

        public override bool OnOKPressed()
        {
            switch (activity.LoopSource)
            {
                case IterableList _:
                    // The base handling runs first, and the part's commit step is reached only if
                    // the base handling succeeds.
                    return base.OnOKPressed()
                           && listLoopFormPart.BeforeCommit();
                case WhileLoopCondition _:
                    return base.OnOKPressed()
                           && whileLoopFormPart.BeforeCommit();
                default:
                    throw new InvalidOperationException();
            }
        }

        public override string HelpPageName
        {
            get { return activity.GetHelpPageName(); }
        }
    }
}
