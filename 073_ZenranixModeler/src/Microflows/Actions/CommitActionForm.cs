/*
 * Edit dialog for a commit action: a combo box of the in-scope variables that pass the action's
 * variable check and, in microflows only, radio buttons for events and client refresh. Each
 * control reads and writes the element through its Get and Set callbacks.
 */
using System.Collections.Generic;

using Zenranix.Modeler.UIFramework;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
	class CommitActionForm : MicroflowActionForm<CommitAction>
	{
		private readonly List<Variable> objectVars;
		private Variable variable;
        private readonly bool insideNanoflow;

        public CommitActionForm(CommitAction element)
			: base(element)
		{
            // Built once from the scope at construction, keeping only variables for which
            // GetVariableProblem returns None.
            objectVars = Element.Container.ScopeVariables.FindAll(v => OptionUtil.IsNone(element.GetVariableProblem(v)));
            // Null when the stored name is not among the accepted variables, for example a name
            // referring to a string variable, so the combo starts empty.
            variable = objectVars.Find(v => v.Name == Element.CommitVariableName);
            insideNanoflow = Element.GetDocument() as Nanoflow != null;
        }

		public override int Width
		{
			get { return 750; }
		}

		protected override void CollectInputControls(IGroup inputGroup)
		{
			base.CollectInputControls(inputGroup);
			inputGroup.AddComboBox("Object or List", objectVars, v => v.DisplayMember)
				.Get(() => variable)
				.Set(v =>
				{
					variable = v;
					// Clearing the selection stores the empty default name, which Check then
					// reports as a missing variable.
					Element.CommitVariableName = v == null ? CommitAction.DEFAULT_COMMIT_VARIABLE_NAME : v.Name;
				});
		}

		protected override void CollectActionControls(IGroup form)
		{
            // In nanoflows the action group is left out, so the values set on insertion stay
            // unchanged.
            if (insideNanoflow)
                return;

            var actionGroup = form.AddGroupBox("Action");
			actionGroup.AddRadioButtonsBool("With events", "Yes", "No", false)
				.Get(() => Element.WithEvents)
				.Set(v => Element.WithEvents = v)
				.DefaultValue(CommitAction.DEFAULT_WITH_EVENTS);
			actionGroup.AddRadioButtonsBool("Refresh in client", "Yes", "No", false)
				.Get(() => Element.RefreshInClient)
				.Set(v => Element.RefreshInClient = v)
				.DefaultValue(CommitAction.DEFAULT_REFRESH_IN_CLIENT);
		}
	}
}
