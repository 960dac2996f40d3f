/*
 * Sets up open-page actions. Entering an action without a page asks the user to pick one. The form
 * part gets the native-document close option. Tasks cover the page settings and the pages opened
 * for specializations of the action's entity.
 */
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.PageSettingss;
using Zenranix.Modeler.WebUI.Gui.Forms.Actions;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Gui.Forms.Actions
{
  [Service]
  public class OpenPageActionFormPartProvider : ActionFormPartProvider<OpenPageClientAction>
  {
    public override int Weight
    {
      get { return 10; }
    }

    protected override OpenPageClientAction CreateAction(IActionContainer container)
    {
      return new OpenPageClientAction(container);
    }

    protected override bool OnEnter(OpenPageClientAction action)
    {
      var settings = action.PageSettings;
      if (settings.PageId != null)
      {
        return true;
      }
      // If SelectPage returns no value, entering fails and PageId is left untouched; a value that
      // holds null still enters but stores a null PageId.
      var newPage = PageSettingsUtil.SelectPage(settings);
      if (newPage.HasValue)
      {
        settings.PageId = newPage.Value?.Identifier;
      }
      return newPage.HasValue;
    }

    protected override IClientActionFormPart CreateFormPart(OpenPageClientAction action)
    {
      return new OpenPageClientActionFormPart(action) { CanClosePagesBeforeOpening = action.InsideNativeDocument() };
    }

    protected override void RegisterTasks(TaskRegistry registry, OpenPageClientAction action, bool omitActionName)
    {
      PageSettingsUtil.RegisterTasks(action.PageSettings, registry, omitActionName);
      var entityId = action.EntityId;
      // Skips the specialization tasks when no entity is set, or when the entity has no
      // specializations and no specialization pages exist; && binds tighter than || here.
      if (entityId == null || !entityId.Resolve(action).HasSpecializations() && !action.PagesForSpecializations.Any())
      {
        return;
      }

      registry.RegisterCategory("specializations", 11);
      var specializationsTaskRegistry = registry.RegisterMenu("specializations", "Go to page for specialization");
      // Only specializations that have a page get a menu item, labelled "EntityId (PageId)" from
      // their entity id and page id.
      action.PagesForSpecializations.Where(specialization => specialization.PageSettings.PageId != null).ForEach(specialization =>
        specializationsTaskRegistry.RegisterAction(string.Format("{0} ({1})", specialization.EntityId, specialization.PageSettings.PageId),
          () => specialization.PageSettings.Page.Edit(),
          "specializations"));
      registry.RegisterAction("Edit pages for specializations", () => OpenPageClientActionFormPart.EditFormBindings(action),
        "specializations");
    }
  }
}
