using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using Zenranix.Modeler.DomainModels;
  using Zenranix.Modeler.DomainModels.Paths;
  using Zenranix.Modeler.UIFramework;
  using Zenranix.Modeler.Utility;
  using Zenranix.Modeler.WebUI.Forms.Common;
  using Zenranix.Modeler.WebUI.Forms.Constraints;
  using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.ReferenceSelectors;
  using Zenranix.Modeler.XPathConstraints;

  public static class WidgetFormHelper
  {
    /// <summary>
    /// A combobox of the widgets a property names (by widget name): noneCaption is the first
    /// entry and stores "", the widgets are captioned by getCaption.
    /// </summary>
    public static void AddWidgetCombobox<TWidget>(this IGroup grp, string name, IEnumerable<TWidget> widgets,
        Func<string> get, Action<string> set, Func<TWidget, string> getCaption, string noneCaption)
      where TWidget : Widget
    {
      var choices = new TWidget[] { null }.Concat(widgets).ToList();
      grp.AddComboBox(name, choices, w => w == null ? noneCaption : getCaption(w))
        .Get(() => choices.FirstOrDefault(w => w != null && w.Name == get()))
        .Set(w => set(w == null ? "" : w.Name));
    }

    /// <param name="applyContext">Pointer to the boolean. Set it to null to skip the control.</param>
    public static void CollectConstraintsControls<TProvider>(TProvider provider,
        IGroup grp,
        Pointer<XPathConstraint> xPathConstraint,
        [CanBeNull]Pointer<bool> applyContext)
      where TProvider : IXPathConstraintContextProvider, ICanRemoveFromContext
    {
      CommonFormHelper.CollectXPathConstraintControlsHelper(grp, provider, xPathConstraint.Get, xPathConstraint.Set);

      // The "Apply context" choice is only shown while it is already true, so it can be switched
      // off but not on from here.
      if (applyContext != null && applyContext.Get())
      {
        grp.AddRadioButtonsBool("Apply context", "Yes", "No", false)
          .Get(applyContext.Get)
          .Set(applyContext.Set)
          .DefaultValue(false);
      }

      // The remove-from-context editor only appears when something is already removed, either
      // everything or at least one id.
      if (provider.RemoveAllFromContext || provider.RemoveFromContextIds.Any())
      {
        grp.AddTextBoxAndButton("Remove from context", "Edit...", () => EditRemoveFromContext(provider), readOnly: true)
          .Get(() => GetRemoveFromContextValue(provider));
      }
    }

    /// <summary>
    /// The 'Constrained by' paths of a selector: each path from the entity of the enclosing data
    /// view to the selector's entity (ConstraintsManagerHelperFactoryUtil.GetConstrainingPaths),
    /// ticked when the selector is constrained by it. Stored paths that are no longer possible stay
    /// listed, so they can be unticked.
    /// </summary>
    public static void CollectConstrainedByControls(SelectorBase selector, IGroup grp)
    {
      var reason = "";
      var paths = ConstraintsManagerHelperFactoryUtil.FindObjects(selector, out IEntity dataViewEntity, out IEntity selectorEntity, ref reason)
        ? ConstraintsManagerHelperFactoryUtil.GetConstrainingPaths(dataViewEntity, selectorEntity)
        : new List<EntityPath>();
      paths.AddRange(selector.ConstrainedBy.Where(path => !paths.Contains(path)).ToList());

      grp.AddGrid("Constrained by", () => paths, config =>
      {
        config.AddTextColumn("Path", 3, path => path.ToString());
        config.AddCheckBoxColumn("Constrained", 1, path => selector.ConstrainedBy.Contains(path))
          .Set((path, constrained) =>
          {
            if (constrained)
              selector.ConstrainedBy.Add(path);
            else
              selector.ConstrainedBy.Remove(path);
          });
      });
    }

    /// <summary>
    /// Summary text: "All" takes precedence over the id list; 0 ids gives "", 1 gives "1 entity", 3
    /// gives "3 entities".
    /// </summary>
    private static string GetRemoveFromContextValue<TProvider>(TProvider provider)
      where TProvider : ICanRemoveFromContext
    {
      if (provider.RemoveAllFromContext)
      {
        return "All";
      }

      var count = provider.RemoveFromContextIds.Count;
      if (count == 0)
      {
        return "";
      }
      if (count == 1)
      {
        return "1 entity";
      }
      return String.Format("{0} entities", count);
    }

    private static void EditRemoveFromContext<TProvider>(TProvider provider)
      where TProvider : ICanRemoveFromContext
    {
      using (var removeFromContextForm = new RemoveFromContextForm(provider))
      {
        removeFromContextForm.ShowDialog();
      }
    }
  }
}
