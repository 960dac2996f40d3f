/*
 * Gives a void condition outcome a view with no properties form, and a provider that creates one
 * such view per outcome.
 */
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;
using Eto.Drawing;
using Zenranix.Modeler.Common;
using ActionMenuItemModel = Zenranix.Modeler.Controls.Menus.ActionMenuItemModel;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
    public class VoidConditionOutcomeView : ConditionOutcomeView<VoidConditionOutcome>
    {
        public VoidConditionOutcomeView(VoidConditionOutcome element) : base(element)
        {
        }

        /// <summary>
        /// Reporting false goes together with GetProperties returning null: this outcome kind has
        /// no form to show.
        /// </summary>
        public override bool HasProperties
        {
            get { return false; }
        }

        public override IDocumentObjectForm GetProperties()
        {
            return null;
        }
    }

    [Service]
    public class VoidConditionOutcomeViewProvider : WorkflowElementViewProvider<VoidConditionOutcome>
    {
        protected override WorkflowElementView<VoidConditionOutcome> CreateView(VoidConditionOutcome element) => new VoidConditionOutcomeView(element);
    }
}
