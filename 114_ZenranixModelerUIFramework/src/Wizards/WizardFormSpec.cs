using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.UIFramework.Wizards
{
    /// <summary>
    /// A form spec that shows one wizard page (<see cref="IWizardForm"/>) at a time, with Back, Next
    /// and Finish buttons. Next moves to the page the current one hands out (pages that ask to be
    /// skipped are passed over) and keeps the pages passed in the history; Back returns to the last
    /// one. Finish (the OK of the dialog) calls the final page's OnFinish.
    /// </summary>
    public abstract class WizardFormSpec : DefaultFormSpec
    {
        /// <summary>
        /// The pages passed, the last one on top.
        /// </summary>
        protected readonly Stack<IHasNextWizardForm> history = new Stack<IHasNextWizardForm>();


        public IWizardForm CurrentWizardForm { get; private set; }

        /// <summary>
        /// The dialog the wizard is shown in (set once its contents are collected).
        /// </summary>
        public IUIFrameworkForm MainForm { get; private set; }

        /// <summary>
        /// The pages passed, the most recent first.
        /// </summary>
        public IEnumerable<IWizardForm> History => history;

        public override string Title => CurrentWizardForm?.Title ?? "";

        protected virtual bool HasBackButton => history.Count > 0;

        protected virtual bool HasNextButton => CurrentWizardForm is IHasNextWizardForm;

        protected virtual bool HasFinishButton => CurrentWizardForm is IFinalWizardForm;

        /// <summary>
        /// The least height of the pages' area.
        /// </summary>
        protected virtual int MinimumHeight => 0;

        protected virtual string FinishCaption => "Finish";

        protected virtual string BackCaption => "< Back";

        protected virtual string NextCaption => "Next >";

        public bool IsNextButtonEnabled => (CurrentWizardForm as IHasNextWizardForm)?.IsNextButtonEnabled() ?? false;

        public bool IsFinishButtonEnabled => CurrentWizardForm is IFinalWizardForm finalForm && finalForm.IsFinishButtonEnabled();

        /// <summary>
        /// Shows the given page (without adding the current one to the history).
        /// </summary>
        public void SetForm(IWizardForm form)
        {
            CurrentWizardForm = form;
            RebuildContents();
        }

        public void RebuildContents()
        {
            MainForm?.RebuildContents();
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm form)
        {
            MainForm = form;
            CurrentWizardForm?.CollectControls(grp, this);
        }

        public override void OnShown(IUIFrameworkForm form)
        {
            MainForm = form;
            base.OnShown(form);
        }

        public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
        {
            if (HasBackButton)
            {
                yield return new ActionButton(BackCaption, Back, isDismissingDialog: false);
            }
            if (HasNextButton)
            {
                var next = new ActionButton(NextCaption, () => Next(false), isDefault: !HasFinishButton, isDismissingDialog: false);
                next.Enabled(IsNextButtonEnabled);
                yield return next;
            }
            if (HasFinishButton)
            {
                yield return new OkButton(FinishCaption, enabled: IsFinishButtonEnabled);
            }
            yield return new CancelButton(CancelButtonCaption);
        }

        /// <summary>
        /// Goes to the next page when the current one allows it (what a page does when the user has
        /// made the choice it asks for).
        /// </summary>
        public void NextIfPossible()
        {
            if (HasNextButton && IsNextButtonEnabled)
            {
                Next(false);
            }
        }

        private void Next(bool skip)
        {
            if (!(CurrentWizardForm is IHasNextWizardForm current))
            {
                return;
            }
            var next = current.Next(skip);
            if (next == null)
            {
                return;
            }
            history.Push(current);
            // Pages that ask to be skipped are passed over; they still enter the history.
            while (next is IHasNextWizardForm nextWithNext && nextWithNext.Skip())
            {
                var following = nextWithNext.Next(true);
                if (following == null)
                {
                    break;
                }
                history.Push(nextWithNext);
                next = following;
            }
            SetForm(next);
        }

        private void Back()
        {
            if (history.Count == 0)
            {
                return;
            }
            var previous = history.Pop();
            // Pages that were skipped on the way forward are skipped on the way back too.
            while (previous.Skip() && history.Count > 0)
            {
                previous = history.Pop();
            }
            SetForm(previous);
        }

        public override bool OnOKPressed()
        {
            if (CurrentWizardForm is IFinalWizardForm finalForm)
            {
                return finalForm.OnFinish();
            }
            return base.OnOKPressed();
        }
    }
}
