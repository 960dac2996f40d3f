using System.Collections.Generic;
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
			group.AddSelector(
				"Entity (path)",
				SelectEntityPath)
				.Get(() => Element.EntityPath)
				.Set(v => Element.EntityPath = v);

			base.CollectGeneralControls(group);
		}

		public Option<EntityPath> SelectEntityPath(EntityPath currentValue)
		{
			return GeneralSelector.Select(
				"Select entity",
				GetSelectorNodes(Element, currentValue),
				initial: currentValue,
				isCheckBoxVisible: false,
				isCheckBoxChecked: true,
				isEnabled: path => NewButton.PathConfig.Check(Element, Element.GetContextEntity(), path).Successful
			);
		}

		/// <summary>
		/// The association tree from the context entity comes first, when there is one, and then
		/// all entities, including a "none" entry and entities of other projects. The current path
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

			result.AddRange(newButton.Entities(includeNone: true, allowCrossProject: true, filter: entity => NewButton.PathConfig.IsValidPath(newButton, contextEntity, new RootEntityPath(entity)).Successful));
			return result;
		}
	}
}
