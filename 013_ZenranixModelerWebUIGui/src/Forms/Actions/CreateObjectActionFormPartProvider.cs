/*
 * Supplies the editor pieces for create-object client actions. It constructs a new action for a
 * container and wraps it in a CreateObjectClientActionFormPart. On that form part, the
 * close-pages-before-opening flag is set from whether the action sits inside a native document.
 * Under an entity-settings category it registers three kinds of tasks: going to the chosen entity,
 * choosing an entity, and the page-settings tasks for the page the action opens.
 */
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Refs;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.PageSettingss;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets;
using Zenranix.Modeler.WebUI.Gui.Forms.Actions;

namespace Zenranix.Modeler.WebUI.Gui.Forms.Actions
{
  [Service]
  public class CreateObjectActionFormPartProvider : ActionFormPartProvider<CreateObjectClientAction>
  {
    private readonly IIconManager iconManager;

    public CreateObjectActionFormPartProvider(IIconManager iconManager)
    {
      this.iconManager = iconManager;
    }

    public override int Weight
    {
      get { return 50; }
    }

    protected override CreateObjectClientAction CreateAction(IActionContainer container)
    {
      return new CreateObjectClientAction(container);
    }

    protected override IClientActionFormPart CreateFormPart(CreateObjectClientAction action)
    {
      return new CreateObjectClientActionFormPart(action) { CanClosePagesBeforeOpening = action.InsideNativeDocument() };
    }

    protected override void RegisterTasks(TaskRegistry registry, CreateObjectClientAction action, bool omitActionName)
    {
      registry.RegisterCategory("entitySettings", 0f);

      const string goToEntityId = "Go to entity";
      // With no EntityRef the null-conditional Apply yields null and the text stays "Go to
      // entity"; with an entity whose full name is Module.Customer it becomes "Go to entity
      // (Module.Customer)".
      var goToEntityText = goToEntityId + action.EntityRef?.Apply(e => " (" + e.DestinationEntityId.FullName + ")");
      registry.RegisterAction(goToEntityText, () =>
        {
          // This dereferences EntityRef directly; the condition registered with the task is
          // EntityRef != null, with the CE0460 message as its explanation.
          var entity = action.EntityRef.DestinationEntityId.Resolve(action);
          var document = entity.GetDocument();
          // If the resolved entity yields no document, nothing is edited.
          document?.Edit(new FocusInfo(entity, true));
        },
        "entitySettings",
        Result.Conditional(action.EntityRef != null, ProblemDescriptions.CE0460__SELECT_ENTITY_OF_WHICH_THIS_BUTTON_SHOULD_CREATE_OBJECT.Message),
        iconManager.GetLegacyIcon(typeof(Entity), IconSize.Size16));
      registry.RegisterAction("Select entity...", () => ClientActionUtil.SelectAndSetEntityPath(action),
        "entitySettings");
      PageSettingsUtil.RegisterTasks(action.PageSettings, registry, omitActionName);
    }

  }
}
