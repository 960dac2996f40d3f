/*
 * Edits an open-link client action. It offers a link type, then an address that is either literal
 * text or a string attribute reached from the enclosing entity. Which address control appears
 * depends on Address.IsDynamic at the time the controls are collected. The attribute selector
 * builds its tree from the entity that contains the action.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using Zenranix.Modeler.WebUI.Forms.Common;

namespace Zenranix.Modeler.WebUI.Forms.Actions
{
	class OpenLinkClientActionFormPart : ClientActionFormPartBase<OpenLinkClientAction>
	{
		public OpenLinkClientActionFormPart(OpenLinkClientAction openLinkClientAction) : base(openLinkClientAction)
		{
		}

		public override void CollectControls(IGroup grp)
		{
			grp.AddComboBoxEnum<LinkType>("Link type")
				.Get(() =>this.Element.LinkType)
				.Set(v => this.Element.LinkType = v)
				.DefaultValue(LinkType.Web);

            // The radio options map false to a literal value and true to an attribute, which
            // matches the IsDynamic flag.
            grp.AddRadioButtons("Address", new[] { false, true }, v => v ? "Use attribute" : "Use literal value")
                .Get(() => this.Element.Address.IsDynamic)
                .Set(v => this.Element.Address.IsDynamic = v)
                .DefaultValue(false);

            if (this.Element.Address.IsDynamic) {
                grp.AddSelector<AttributePath>("Address attribute", this.SelectAttributePath)
					.Get(() => this.Element.Address.AttributePath)
					.Set(v => this.Element.Address.AttributePath = v)
					.ShowLabel(false)
					.IndentControlMargin();
			}
			else {
				grp.AddTextBox("Address value")
					.Get(() => this.Element.Address.Value)
					.Set(v => this.Element.Address.Value = v)
					.ShowLabel(false)
					.IndentControlMargin();
			}
		}

		private SelectorResult<AttributePath> SelectAttributePath(AttributePath attributePath)
		{
            // With no enclosing entity there is nothing to pick from, so an error is shown and the
            // selection is cancelled.
            Result<IEntity> enclosingEntity = FormsExtensions.CheckEnclosingEntity(this.Element);
			if (enclosingEntity.Failed)
			{
				Dialogs.Error(enclosingEntity.ErrorMessage);
				return SelectorResult.Cancel<AttributePath>();
			}

			// Only string attributes are offered, both on the entity itself and on entities
			// reached over reference associations.
			var stringAttributeTypes = new List<Type> { typeof(StringAttributeType) };

			var tree = enclosingEntity.Value.GetMemberTree(attributePath, new MemberTreeConfig
			{
				IncludeAttributes = true,
				AllowedAttributeTypes = stringAttributeTypes,
				AllowedAssociationTypes = AllowedAssociationType.Reference,
				AssociatedConfig = new MemberTreeConfig
				{
					IncludeAttributes = true,
					AllowedAttributeTypes = stringAttributeTypes,
					AllowedAssociationTypes = AllowedAssociationType.Reference,
				},
			});
			// The current path is passed in so the tree can start with it selected.
			return CommonSelectors.Select<AttributePath>("Select Address Attribute", new[] { tree }, attributePath);
		}
	}
}
