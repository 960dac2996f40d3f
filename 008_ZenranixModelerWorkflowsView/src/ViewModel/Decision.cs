/*
 * Holds the editor forms and views for activities whose outcomes come from a condition, and for
 * decision activities in particular. ConditionOutcomeActivityForm<T> adds a grid of the element's
 * outcomes, with buttons to edit, regenerate and reorder them. Editing goes through the static
 * ConditionOutcomeActivityForm.EditOutcome, which picks a dialog by outcome type. DecisionForm
 * adds a condition expression editor. Setting that expression regenerates the outcomes at once and
 * reports an analytics event. DecisionViewProvider creates DecisionView instances, whose context
 * menu can regenerate outcomes as one undoable step.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Controls.Grids.Columns;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Gui;
using Zenranix.Modeler.Workflows.Model;
using Zenranix.Modeler.Workflows.View;
using Zenranix.Modeler.Workflows.View.Analytics;
using Zenranix.Modeler.Workflows.View.ViewModel;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
    /// <summary>
    /// Base form for any ConditionOutcomeActivity; subclasses supply OutcomesGridHash for the
    /// outcomes grid.
    /// </summary>
    public abstract class ConditionOutcomeActivityForm<T> : WorkflowActivityForm<T> where T : ConditionOutcomeActivity
    {
        protected readonly IAnalyticsEventManager analyticsEventManager;

        /// <summary>
        /// Passed to the grid's InitLambdaTarget call; DecisionForm derives it from the condition
        /// expression's text.
        /// </summary>
        protected abstract string OutcomesGridHash { get; }

        protected ConditionOutcomeActivityForm([NotNull] T element, IAnalyticsEventManager analyticsEventManager) : base(element)
        {
            this.analyticsEventManager = analyticsEventManager;
        }

        protected override void CollectOutcomesControls(IGroup grp)
        {
            base.CollectOutcomesControls(grp);

            // The grid reads Element.Outcomes through a lambda, so it shows the collection as it
            // is whenever the grid evaluates it.
            grp.AddGrid(OUTCOMES_LABEL, () => base.Element.Outcomes, InitOutcomesGrid, 100).InitLambdaTarget(OutcomesGridHash);
        }

        /// <summary>
        /// The grid is unsorted, so rows appear in the element's own outcome order, and that order
        /// is what the move buttons change.
        /// </summary>
        private void InitOutcomesGrid(IEtoGridConfig<ConditionOutcome> obj)
        {
            obj.AutoSelectFirstRow = false;
            obj.EnableSort = false;
            obj.ColumnHeadersVisible = false;
            obj.AddToolEditButton(delegate (ConditionOutcome o)
            {
                // Edits through the shared EditOutcome; outcome types other than the two handled
                // ones get no dialog.
                ConditionOutcomeActivityForm.EditOutcome(o);
            });
            obj.AddToolCustomManyButton("Regenerate", delegate
            {
                // Rebuilds the outcome list from the element's current state with
                // WorkflowUtils.GenerateOutcomes.
                WorkflowUtils.GenerateOutcomes(base.Element);
            }, EtoIcons.LoopGrey);
            obj.AddToolSeparator();
            // Moving up in the grid maps to MoveOutcomeLeft on the element, and moving down maps
            // to MoveOutcomeRight.
            obj.AddToolMoveUpButton(new Action<ConditionOutcome>(base.Element.MoveOutcomeLeft));
            obj.AddToolMoveDownButton(new Action<ConditionOutcome>(base.Element.MoveOutcomeRight));
            obj.AddTextColumn("Value", 10, (ConditionOutcome o) => o.Caption).FixedWidth();
            obj.GetUnderlyingGrid().ActivateRow += delegate (object _, ConditionOutcome outcome)
            {
                // The grid is refreshed only when EditOutcome returns true.
                if (ConditionOutcomeActivityForm.EditOutcome(outcome))
                {
                    obj.GetUnderlyingGrid().Refresh();
                }
            };
        }
    }

    /// <summary>
    /// Non-generic companion holding the outcome-editing logic, so views and forms can call it
    /// without a type argument.
    /// </summary>
    public static class ConditionOutcomeActivityForm
    {
        /// <summary>
        /// Tests the runtime type of the outcome: boolean outcomes and enumeration-value outcomes
        /// each open their own form in a transaction named "edit workflow outcome". It returns the
        /// dialog helper's result, and false for any other outcome type.
        /// </summary>
        internal static bool EditOutcome(ConditionOutcome outcome)
        {
            BooleanConditionOutcome booleanConditionOutcome;
            EnumerationValueConditionOutcome enumerationValueConditionOutcome;
            if ((booleanConditionOutcome = (outcome as BooleanConditionOutcome)) != null)
            {
                return FormSpecUtil.ShowEtoDialogInTransaction(new BooleanConditionOutcomeForm(booleanConditionOutcome), outcome, "edit workflow outcome");
            }
            if ((enumerationValueConditionOutcome = (outcome as EnumerationValueConditionOutcome)) != null)
            {
                return FormSpecUtil.ShowEtoDialogInTransaction(new EnumerationValueConditionOutcomeForm(enumerationValueConditionOutcome), outcome, "edit workflow outcome");
            }
            return false;
        }
    }

    public abstract class ConditionOutcomeView<T> : OutcomeView<T> where T : ConditionOutcome
    {
        protected ConditionOutcomeView(T element) : base(element)
        {
        }
    }

    internal sealed class DecisionForm : ConditionOutcomeActivityForm<ExclusiveSplitActivity>
    {
        /// <summary>
        /// Uses the expression's text, or "" when there is no expression or its text is null.
        /// </summary>
        protected override string OutcomesGridHash
        {
            get
            {
                MicroflowExpression expression = base.Element.Expression;
                if (expression == null)
                {
                    return "";
                }
                return expression.ToString() ?? "";
            }
        }

        public DecisionForm([NotNull] ExclusiveSplitActivity element, IAnalyticsEventManager analyticsEventManager) : base(element, analyticsEventManager)
        {
        }

        protected override void CollectGeneralControls(IGroup general)
        {
            base.CollectGeneralControls(general);
            // The editor reads through Element.Expression and writes through SetExpressionValue,
            // with an expression context built from the element.
            general.AddExpressionEditor("Condition", PointerUtil.New(() => base.Element.Expression, SetExpressionValue), () => base.Element.CreateExpressionContext());
        }

        /// <summary>
        /// Setting the condition regenerates the outcomes at once, so the outcome list follows each
        /// new expression.
        /// </summary>
        private void SetExpressionValue(MicroflowExpression newValue)
        {
            base.Element.Expression = newValue;
            WorkflowUtils.GenerateOutcomes(base.Element);
            analyticsEventManager.SendEvent(() => new OutcomesGeneratedAnalyticsEvent(Element, EditLocation.Properties));
        }
    }

    internal sealed class DecisionView : WorkflowActivityView<ExclusiveSplitActivity>, IContextMenu
    {
        public DecisionView(ExclusiveSplitActivity element, IAnalyticsEventManager analyticsEventManager) : base(element, analyticsEventManager)
        {
        }

        public override IDocumentObjectForm GetProperties()
        {
            return new DecisionForm(Element, analyticsEventManager);
        }

        /// <summary>
        /// Offers one item, regenerate outcomes. Its last argument ties it to the decision having
        /// an expression.
        /// </summary>
        public List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY)
        {
            return new List<MenuItemModel>
            {
                new ActionMenuItemModel("Regenerate outcomes", delegate
                {
                    UndoManager.Do(Element, "regenerate outcomes", delegate
                    {
                        WorkflowUtils.GenerateOutcomes(Element);

                        analyticsEventManager.SendEvent(() => new OutcomesGeneratedAnalyticsEvent(Element, EditLocation.ContextMenu));
                    });
                }, null, null, Keys.None, Element.Expression != null)
            };
        }
    }

    /// <summary>
    /// Registered as a service so the editor can find the view factory for ExclusiveSplitActivity
    /// elements, which appear as decisions.
    /// </summary>
    [Service]
    public class DecisionViewProvider : WorkflowElementViewProvider<ExclusiveSplitActivity>
    {
        private readonly IAnalyticsEventManager analyticsEventManager;

        public DecisionViewProvider(IAnalyticsEventManager analyticsEventManager)
        {
            this.analyticsEventManager = analyticsEventManager;
        }

        protected override WorkflowElementView<ExclusiveSplitActivity> CreateView(ExclusiveSplitActivity element)
        {
            return new DecisionView(element, analyticsEventManager);
        }
    }
}
