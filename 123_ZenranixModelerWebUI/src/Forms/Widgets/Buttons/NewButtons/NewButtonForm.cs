using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using Node = Zenranix.Modeler.Controls.Tree.Node;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.PageSettingss;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.NewButtons
{
	using WebUI.Forms.Widgets.EntityWidgets.ListViews;

	internal class NewButtonForm : ButtonForm<NewButton>
	{
		public NewButtonForm( NewButtonView view ) : base( view )
		{
		}

		/// <summary>
		/// Page settings come first so they appear above the entity selector in the property panel.
		/// </summary>
		protected override void CollectGeneralControls(IGroup group)
		{
			PageSettingsUtil.CollectControls(Element.PageSettings, group);
			group.AddSelector<EntityPath>(
				"Entity (path)",
				SelectEntityPath)
				.Get(() => Element.EntityPath)
				.Set(v => Element.EntityPath = v);

			base.CollectGeneralControls(group);
		}

		public SelectorResult<EntityPath> SelectEntityPath(EntityPath currentValue)
		{
			// As the create object action's form: only paths that pass the path check can be chosen.
			return CommonSelectors.Select("Select entity",
				GetSelectorNodes(Element, currentValue),
				currentValue,
				true,
				(EntityPath path) => NewButton.PathConfig.Check(Element, Element.GetContextEntity(), path).Successful
			);
		}

		/// <summary>
		/// The association tree from the context entity comes first, when there is one, and then
		/// all entities (the selector adds the "none" entry). The current path
		/// of the button is used when no path is given.
		/// </summary>
		public static List<Node> GetSelectorNodes(NewButton newButton, EntityPath selectedPath)
		{
			var result = new List<Node>();

			var contextEntity = newButton.GetContextEntity();
			if (contextEntity != null)
			{
				result.Add(NewButton.PathConfig.BuildTree(contextEntity, true, selectedPath ?? newButton.EntityPath));
			}

			result.AddRange(Trees.Entities(newButton, true, true, (IEntity entity) => NewButton.PathConfig.IsValidPath(newButton, contextEntity, new RootEntityPath(entity)).Successful));
			return result;
		}
	}
}
