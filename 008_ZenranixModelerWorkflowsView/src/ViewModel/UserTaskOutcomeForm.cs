/*
 * Gives a workflow outcome a properties form that adds, after the base controls, a Caption box
 * reading and writing the outcome's Value directly.
 */
using Zenranix.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
	public class UserTaskOutcomeForm : BaseWorkflowForm<UserTaskOutcome>
	{
		public UserTaskOutcomeForm([NotNull] UserTaskOutcome element) : base(element)	{}

		protected override void CollectGeneralControls(IGroup grp)
		{
			base.CollectGeneralControls(grp);
			grp.AddTextBox("Caption")
				.Get(() => Element.Value).Set(v =>
				{
					Element.Value = v;
				});
		}
	}
}
