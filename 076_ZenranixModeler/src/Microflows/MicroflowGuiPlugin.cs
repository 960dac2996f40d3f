/*
 * Adds context actions for domain-model views to the global task registry when the plugin
 * initialises. Entity views get a "Find usages in actions..." action in a "Find" category, which
 * opens the advanced find dialog with a flow-action query set to that entity. Attribute and
 * association views get "Find changes...", which runs a member-change search at once instead of
 * showing the dialog.
 */
using System.Windows.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Core.View.DomainModels;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Plugins.Gui;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
	[Service]
	public class MicroflowGuiPlugin : GuiPluginBase
	{
		private readonly IFindAdvancedDialogManager findAdvancedDialogManager;

		public MicroflowGuiPlugin([NotNull] IFindAdvancedDialogManager findAdvancedDialogManager)
		{
			this.findAdvancedDialogManager = findAdvancedDialogManager;
		}

		public override void Init()
		{
			GlobalTaskRegistry.Instance.RegisterType<EntityView>((entityView, registry) =>
			{
				// The category is registered before the action that names it; 0 is passed as its
				// second argument.
				registry.RegisterCategory("Find", 0);
				registry.RegisterAction("Find usages in actions...", () => FindMicroflowActions(entityView.Element), "Find");
			});
			GlobalTaskRegistry.Instance.RegisterType<AttributeView>((attributeView, registry) =>
			{
				// An empty category string is passed, so this action is not placed under "Find".
				registry.RegisterAction("Find changes...", () => FindChanges(attributeView.Element), "");
			});
			GlobalTaskRegistry.Instance.RegisterType<IAbstractAssociationView>((associationView, registry) =>
			{
				registry.RegisterAction("Find changes...", () => FindChanges(associationView.AbstractAssociation), "");
			});
		}

		private void FindMicroflowActions(IEntity entity)
		{
			var findQuery = new FindFlowActions(entity.GetProject())
			{
				Entity = entity
			};
			// ShowDialog opens the dialog with the prepared query, unlike the FindChanges
			// overloads, which call PerformSearch directly.
			findAdvancedDialogManager.ShowDialog(findQuery);
		}

		/// <summary>
		/// The association and attribute overloads differ only in the member type passed to
		/// SetMember; the query is built from the member's own project.
		/// </summary>
		private void FindChanges(IAssociation association)
		{
			var query = new FindMemberChanges(association.GetProject());
			query.SetMember(association);
			findAdvancedDialogManager.PerformSearch(query);
		}

		private void FindChanges(IAttr attribute)
		{
			var query = new FindMemberChanges(attribute.GetProject());
			query.SetMember(attribute);
			findAdvancedDialogManager.PerformSearch(query);
		}
	}
}
