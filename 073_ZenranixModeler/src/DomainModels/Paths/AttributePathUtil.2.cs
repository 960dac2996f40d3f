/*
 * Builds menu items and task-registry actions for going to an attribute and for choosing one. The
 * select menu lists the attribute children of the provider's entity node, then an "Other…" entry
 * that opens a tree selector, then "None", which clears the path. Each choice is reported through
 * the setAttributePath callback. Go-to items resolve the attribute once, when they are built, and
 * turn an unresolved attribute into a disabled item or a failed action. Also formats paths with a
 * leading entity identifier.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.Trees;

namespace Zenranix.Modeler.DomainModels.Paths
{
  public static class AttributePathUtil
  {
    /// <summary>
    /// Icons are loaded once and shared by all registered actions.
    /// </summary>
    private static readonly Image attrIcon = Icons.Attribute;
    private static readonly Image inheritedAttrIcon = Icons.AttributeInherited;

    public static string ToStringWithStartpoint(Identifier<IEntity> entityId, AttributePath attributePath)
    {
      // Entity identifier E and path "A/x" give "E/A/x".
      return $"{entityId}/{attributePath}";
    }

    public static string ToStringWithStartpoint(EntityPath entityPath, AttributePath attributePath)
    {
      // The entity at the end of the given path becomes the start point.
      return ToStringWithStartpoint(entityPath.EndPointId, attributePath);
    }

    public static IAttr ResolveNullable(this AttributePath attributePath, IHasContext context)
    {
      return attributePath.Apply(p => p.Resolve(context));
    }

    public static ActionMenuItemModel GetGotoAttributeMenuItem(IHasContext context, string caption, [CanBeNull] AttributePath attributePath)
    {
      var iconManager = ServiceLocator.Resolve<IIconManager>();
      // Resolved when the item is built; the last constructor argument is false when this is null.
      var attribute = attributePath.Apply(ap => ap.AttributeId.Resolve(context));
      return new ActionMenuItemModel(
        caption,
        () =>
        {
          attribute.GetDocument().Edit(new FocusInfo(attribute));
        },
        iconManager.GetIcon(typeof(Attr)),
        iconManager.GetLegacyIcon(typeof(Attr)),
        Keys.None,
        attribute != null);
    }

    public static MenuItemModel GetSelectAttributeMenuItem(IOldAttributePathContextProvider contextProvider, string caption, AttributePath attributePath, System.Action<AttributePath> setAttributePath)
    {
      Validate.StringArgument(caption, nameof(caption));
      Validate.ArgumentNotNull(setAttributePath, nameof(setAttributePath));

      var nodeResult = contextProvider.GetAttributePathsNode(attributePath);

      if (!nodeResult.Successful)
      {
        // Without an attribute tree, a single item with no action is returned, with the error as
        // its tooltip.
        return new MenuItemModel(caption, null, null, Keys.None, false) { ToolTip = nodeResult.ErrorMessage };
      }

      var menuItems = new List<MenuItemModel>();

      // Order in the menu: direct attributes, then Other…, then None.
      menuItems.AddRange(GetDirectAttributeMenuItems(contextProvider, nodeResult.Value, setAttributePath));
      menuItems.Add(GetSelectOtherAttributeMenuItem(nodeResult.Value, attributePath, setAttributePath));
      menuItems.Add(GetNoneMenuItem(setAttributePath));

      return new SubMenuItemModel(caption, menuItems);
    }

    private static List<MenuItemModel> GetDirectAttributeMenuItems(IHasContext context, INode entityNode, System.Action<AttributePath> setAttributePath)
    {
      var result = new List<MenuItemModel>();
      // The root node must hold an EntityPath; its end entity is resolved for the children below.
      var entity = ((EntityPath)entityNode.Object).EndPointId.Resolve(context);

      // Only attribute children become direct items; the Other… selector gets the whole node for
      // anything deeper.
      foreach (var node in entityNode.GetChildren().Where(n => n.Object is AttributePath))
      {
        var attrPath = (AttributePath)node.Object;
        var inherited = !entity.Attributes.Contains(attrPath.AttributeId.Resolve(context));

        result.Add(
          new ActionMenuItemModel(
            attrPath.AttributeId.Name,
            () =>
            {
              setAttributePath(attrPath);
            },
            null,
            null,
            Keys.None,
            true));
      }

      return result;
    }

    private static ActionMenuItemModel GetSelectOtherAttributeMenuItem(INode entityNode,
      AttributePath attributePath,
      System.Action<AttributePath> setAttributePath)
    {
      return new ActionMenuItemModel(
        "Other…",
        () =>
        {
          // The whole entity node is the single tree, with the current path preselected.
          var trees = ListUtil.New(entityNode);

          var selection = CommonSelectors.Select("Select Attribute", trees, attributePath, true);
          if (selection.HasValue)
          {
            setAttributePath(selection.Value);
          }
        },
        null,
        null,
        Keys.None,
        true);
    }

    private static ActionMenuItemModel GetNoneMenuItem(System.Action<AttributePath> setAttributePath)
    {
      return new ActionMenuItemModel(
        "None",
        () =>
        {
          // Choosing None reports null, which clears the path.
          setAttributePath(null);
        },
        null,
        null,
        Keys.None,
        true);
    }

    public static void RegisterGotoAttributeMenuItem(IHasContext context, string caption, string category, AttributePath attributePath, TaskRegistry registry)
    {
      var attribute = attributePath.Apply(p => p.AttributeId.Resolve(context));
      // A failed result carries the reason: no path at all, or a path whose attribute no longer
      // resolves.
      var enabled = attribute == null
        ? Result.Failure<System.Action>(
          attributePath == null ? "No attribute selected" : "No valid attribute selected")
        : Result.Success<System.Action>(
          () =>
          {
            EditAttribute(attribute);            
          });
                
      registry.RegisterAction(caption, enabled, category, attrIcon);
    }

    private static void EditAttribute(IAttr attribute)
    {
      var doc = attribute.GetDocument();
      // An attribute without a document cannot be opened, so nothing happens.
      if (doc == null)
      {
        return;
      }

      doc.Edit(new FocusInfo(attribute));
    }

    private static void RegisterDirectAttributeMenuItems(IHasContext context,
      TaskRegistry registry,
      INode entityNode,
      System.Action<AttributePath> setAttributePath)
    {
      var entity = ((EntityPath)entityNode.Object).EndPointId.Resolve(context);

      foreach (var node in entityNode.GetChildren().Where(n => n.Object is AttributePath))
      {
        var attrPath = (AttributePath)node.Object;
        // An attribute that resolves but is not among the entity's own attributes, such as one
        // from a generalization, gets the inherited icon.
        var inherited = !entity.Attributes.Contains(attrPath.AttributeId.Resolve(context));

        registry.RegisterAction(
          attrPath.AttributeId.Name,
          () =>
          {
            setAttributePath(attrPath);
          }, "", null, inherited ? inheritedAttrIcon : attrIcon);
      }
    }

    private static void RegisterSelectOtherAttributeMenuItem(TaskRegistry registry,
      INode entityNode,
      Pointer<AttributePath> attributePathPtr)
    {
      registry.RegisterAction("Other...", () =>
      {
        DoSelectAttribute(entityNode, attributePathPtr);
      });
    }

    private static void DoSelectAttribute(INode entityNode, Pointer<AttributePath> attributePathPtr)
    {
      var trees = ListUtil.New(entityNode);
      // Reads and writes through the pointer, so the current value is preselected and is replaced
      // only on a confirmed selection.
      var selection = CommonSelectors.Select("Select Attribute", trees, attributePathPtr.Get(), true);

      if (selection.HasValue)
      {
        attributePathPtr.Set(selection.Value);
      }
    }

    private static void RegisterNoneMenuItem(TaskRegistry registry, System.Action<AttributePath> setAttributePath)
    {
      registry.RegisterAction(
          "None",
          () =>
          {
            // Reports null, clearing the path.
            setAttributePath(null);
          });
    }
  }
}
