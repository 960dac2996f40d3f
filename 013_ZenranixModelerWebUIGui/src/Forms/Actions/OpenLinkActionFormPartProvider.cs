/*
 * Edits open-link actions: the provider creates the action and its form part, which offers a
 * link-type combo box and a choice between a literal address and an attribute. The address mode
 * decides which single control follows: a text box for the literal value, or an attribute
 * selector. The selector lists string attributes of the enclosing entity and of entities reached
 * through reference associations.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Gui.Forms.Actions;

namespace Zenranix.Modeler.WebUI.Gui.Forms.Actions
{
  [Service]
  public class OpenLinkActionFormPartProvider : ActionFormPartProvider<OpenLinkClientAction>
  {
    public override int Weight
    {
      get { return 40; }
    }

    protected override OpenLinkClientAction CreateAction(IActionContainer container)
    {
      // A new open-link action starts with an empty address.
      return new OpenLinkClientAction(container);
    }

    protected override IClientActionFormPart CreateFormPart(OpenLinkClientAction action)
    {
      return new OpenLinkClientActionFormPart(action);
    }
  }

  internal class OpenLinkClientActionFormPart : IClientActionFormPart
  {
    private readonly OpenLinkClientAction action;

    public OpenLinkClientActionFormPart(OpenLinkClientAction action)
    {
      this.action = action;
    }

    public void CollectControls(IGroup grp)
    {
      grp.AddComboBoxEnum<LinkType>("Link type")
        .Get(() => this.action.LinkType)
        .Set(v => this.action.LinkType = v)
        .DefaultValue(LinkType.Web);

      grp.AddRadioButtons("Address", new[] { false, true }, v => v ? "Use attribute" : "Use literal value")
        .Get(() => this.action.Address.IsDynamic)
        .Set(v => this.action.Address.IsDynamic = v)
        .DefaultValue(false);

      // Only one address control is added, picked from IsDynamic as it stands at the moment
      // CollectControls runs.
      if (this.action.Address.IsDynamic)
      {
        grp.AddSelector<AttributePath>("Address attribute", (path) => SelectAttributePath(this.action, path))
          .Get(() => this.action.Address.AttributePath)
          .Set(v => this.action.Address.AttributePath = v)
          .ShowLabel(false).IndentControlMargin();
      }
      else
      {
        grp.AddTextBox("Address value")
          .Get(() => this.action.Address.Value)
          .Set(v => this.action.Address.Value = v)
          .ShowLabel(false).IndentControlMargin();
      }
    }

    /// <summary>
    /// Shows an error and returns a cancel result when the action has no usable enclosing entity;
    /// otherwise it builds a member tree and opens a selector, passing the current attribute path
    /// along.
    /// </summary>
    private static SelectorResult<AttributePath> SelectAttributePath(ClientAction action, AttributePath attributePath)
    {
      var path = action.CheckEnclosingEntity();
      if (path.Failed)
      {
        Dialogs.Error(path.ErrorMessage);
        return SelectorResult.Cancel<AttributePath>();
      }
      // The same limits apply at the top level and one association level down: only
      // StringAttributeType attributes and reference associations are offered.
      var allowedAttributeTypes = ListUtil.New<System.Type>(typeof(StringAttributeType));
      var tree = path.Value.GetMemberTree(attributePath, new MemberTreeConfig()
      {
        IncludeAttributes = true,
        AllowedAttributeTypes = allowedAttributeTypes,
        AllowedAssociationTypes = AllowedAssociationType.Reference,
        AssociatedConfig = new MemberTreeConfig()
        {
          IncludeAttributes = true,
          AllowedAttributeTypes = allowedAttributeTypes,
          AllowedAssociationTypes = AllowedAssociationType.Reference
        }
      });
      return CommonSelectors.Select<AttributePath>("Select Address Attribute", ListUtil.New(tree), attributePath);
    }
  }
}
