using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using Node = Zenranix.Modeler.Controls.Tree.Node;
using Zenranix.Modeler.WebUI.Forms.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SearchBars.SingleSearchFields
{
	/// <summary>
	/// Properties form shared by the single search fields: caption, the attribute searched on, how
	/// it is compared, whether the field is shown, and its default value.
	/// </summary>
	internal abstract class SingleSearchFieldForm<TField> : CommonForm<TField>
		where TField : SingleSearchField
	{
		protected SingleSearchFieldForm(TField element)
			: base(element)
		{
		}

		protected override void CollectGeneralControls(IGroup grp)
		{
			grp.AddTextBox("Caption")
				.Get(() => Element.Caption == null ? "" : Element.Caption.CurrentText)
				.Set(v => Element.Caption.CurrentText = v)
				.DefaultValue("");
			grp.AddSelector<AttributePath>("Attribute", SelectAttributePath)
				.Get(() => Element.AttributePath)
				.Set(v => Element.AttributePath = v);
			grp.AddComboBoxEnum<SearchFieldOperator>("Comparison")
				.Get(() => Element.Operator)
				.Set(v => Element.Operator = v)
				.DefaultValue(SearchFieldOperator.Equal);
			grp.AddComboBoxEnum<SearchFieldType>("Type")
				.Get(() => Element.Type)
				.Set(v => Element.Type = v)
				.DefaultValue(SearchFieldType.Normal);
			grp.AddTextBox("Default value")
				.Get(() => Element.DefaultValue)
				.Set(v => Element.DefaultValue = v)
				.DefaultValue("");
		}

		/// <summary>
		/// Offers the attributes of the grid's entity, and of entities reached over associations,
		/// whose types the field can search on.
		/// </summary>
		private SelectorResult<AttributePath> SelectAttributePath(AttributePath attributePath)
		{
			var entity = Element.FindContaining<EntityWidget>()?.Entity;
			if (entity == null)
			{
				Dialogs.Error("Select a data source for the grid first.");
				return SelectorResult.Cancel<AttributePath>();
			}

			var tree = entity.GetMemberTree(attributePath, new MemberTreeConfig
			{
				IncludeAttributes = true,
				AllowedAttributeTypes = Element.GetAllowedTypes(false).ToList(),
				AllowedAssociationTypes = AllowedAssociationType.All,
				AssociatedConfig = new MemberTreeConfig
				{
					IncludeAttributes = true,
					AllowedAttributeTypes = Element.GetAllowedTypes(true).ToList(),
					AllowedAssociationTypes = AllowedAssociationType.All,
				},
			});
			return CommonSelectors.Select<AttributePath>("Select Attribute", new List<Node> { tree }, attributePath);
		}
	}
}
