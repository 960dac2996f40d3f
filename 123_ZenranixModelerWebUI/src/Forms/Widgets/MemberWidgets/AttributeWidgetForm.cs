/*
 * Builds the property form and the designer view shared by widgets bound to an attribute of a page
 * variable. The form adds an attribute selector to the data source group, optional validation
 * controls, an Events tab holding on-change, on-enter and on-leave action parts, and an Aria
 * required choice. Each part reads and writes the widget through getter and setter pointers. The
 * view registers an Events menu and a Select Attribute action, and accepts dropped attribute
 * paths. The menu action and drops both set the attribute through one undo-recorded setter.
 */
using System;
using System.Collections.Generic;

using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Controls.Selectors;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.Validations;
using Zenranix.Modeler.WebUI.Pages;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets
{
  public abstract class AttributeWidgetForm<TWidget> : MemberWidgetForm<TWidget> where TWidget : AttributeWidget
  {
    private readonly WidgetValidationFormPart validationFormPart;

    // Widget Events
    internal readonly ActionFormPart onChangeFormPart;
    private readonly ActionFormPart onEnterFormPart;
    private readonly ActionFormPart onLeaveFormPart;
    protected GroupBoxSpec eventsGroupBox;
    protected TabPageSpec eventsTab;

    /// <summary>
    /// Each action part gets a pointer pair over the widget's own event property, so edits in the
    /// Events tab write straight back to the widget.
    /// </summary>
    protected AttributeWidgetForm(TWidget element) : base(element)
    {
      validationFormPart = new WidgetValidationFormPart(element.Validation);
      onChangeFormPart = new ActionFormPart(PointerUtil.New(() => element.OnChangeAction,
        v => element.OnChangeAction = v));
      onEnterFormPart = new ActionFormPart(PointerUtil.New(() => element.OnEnterAction, v => element.OnEnterAction = v));
      onLeaveFormPart = new ActionFormPart(PointerUtil.New(() => element.OnLeaveAction, v => element.OnLeaveAction = v));
    }

    /// <summary>
    /// Subclasses return false to hide both the validation controls and the Aria required choice,
    /// which depends on validation.
    /// </summary>
    protected virtual bool SupportsValidation => true;

    protected override void CollectDataSourceControls(IGroup grp)
    {
      IAttributePathConfig config = Element.GetAttributePathConfig();

      // The selector's nodes come from the page variables available to this widget, filtered by
      // its attribute path config; the third lambda passes the chosen value's AttributePath to
      // ShowAttribute.
      grp.AddSelector<AttributeOfVariable>("Attribute",
        t => CommonSelectors.Select("Select Attribute", AttributeOfVariable.GetSelectorNodes(PageVariable.GetAvailableFor(Element), config, Element, t), t, true),
        v => ShowAttribute(v.AttributePath, Element)
      )
      .Get(() => Element.AttributeValue)
      .Set(v => Element.AttributeValue = v);
    }

    protected override void CollectValidationControls(IGroup group)
    {
      if (SupportsValidation)
        validationFormPart.CollectControls(group);
      base.CollectValidationControls(group);
    }

    protected override void CollectAdditionalTabs(TabControlSpec tabControl)
    {
      // The tab and group box are kept in protected fields, so subclass overrides can add controls
      // to them after calling this method.
      eventsTab = tabControl.AddTabPage(EVENTS_LABEL, false);
      eventsGroupBox = eventsTab.AddGroupBox(EVENTS_LABEL);
      onChangeFormPart.CollectControls(eventsGroupBox);
      eventsGroupBox.AddHorizontalDivider();
      onEnterFormPart.CollectControls(eventsGroupBox);
      eventsGroupBox.AddHorizontalDivider();
      onLeaveFormPart.CollectControls(eventsGroupBox);
    }

    protected override void CollectAccessibilityControls(IGroup grp)
    {
      base.CollectAccessibilityControls(grp);
      // Outside a web document, or without validation support, only the base accessibility
      // controls appear.
      if (!Element.InsideWebDocument() || !SupportsValidation)
        return;

      // A required validation forces the flag: a single read-only Yes option replaces the editable
      // choice, and AriaRequired is left untouched.
      if (Element.Validation.HasRequiredValidation())
      {
        grp.AddRadioButtons("Aria required", new[] { true }, v => "Yes (based on validation)").Get(() => true)
          .Editable(false);
      }
      else
      {
        // Without required validation the user sets AriaRequired directly, defaulting to No.
        grp.AddRadioButtonsBool("Aria required", "Yes", "No")
          .Get(() => Element.AriaRequired)
          .Set(v => Element.AriaRequired = v)
          .DefaultValue(false);
      }

      grp.AddLabel("Used by assistive technologies to indicate that a field is required.").IndentControlMargin();
    }
  }

  public abstract class AttributeWidgetView<TWidget> : MemberWidgetView<TWidget> where TWidget : AttributeWidget
  {
    private const string EVENT_CATEGORY = "event";

    protected AttributeWidgetView(IFormsContainerView container, TWidget widget) : base(container, widget)
    {
    }

    public override void RegisterTasks(TaskRegistry registry, ITabbedEditor tabbedEditor, System.Drawing.Point location)
    {
      // The event category is registered before its menu, which RegisterEvents fills before the
      // base class adds its tasks.
      registry.RegisterCategory(EVENT_CATEGORY, 20);
      var eventsMenu = registry.RegisterMenu(EVENT_CATEGORY, "Events");
      RegisterEvents(eventsMenu);
      base.RegisterTasks(registry, tabbedEditor, location);
			// The action offers the widget's connector nodes along with the current attribute; a
			// selection without a value leaves the attribute unchanged.
			registry.RegisterAction("Select Attribute...", () => {
	      var values = Element.GetConnectorNodes();
	      var result = CommonSelectors.Select("Select Attribute...", values, Element.AttributeValue, true);
	      if (result.HasValue)
	        SetValue(result.Value);
      }, ATTRIBUTE_CATEGORY, null, null);
    }

    /// <summary>
    /// On-enter and on-leave events are offered only inside a web document; on-change is always
    /// registered.
    /// </summary>
    protected virtual bool SupportsOnEnterOnLeave => Element.InsideWebDocument();

    protected virtual void RegisterEvents(TaskRegistry eventsMenu)
    {
      ClientActionUtil.RegisterTasks(eventsMenu, PointerUtil.New(() => Element.OnChangeAction, v => Element.OnChangeAction = v), false);

      if (SupportsOnEnterOnLeave)
      {
        ClientActionUtil.RegisterTasks(eventsMenu, PointerUtil.New(() => Element.OnEnterAction, v => Element.OnEnterAction = v), false);
        ClientActionUtil.RegisterTasks(eventsMenu, PointerUtil.New(() => Element.OnLeaveAction, v => Element.OnLeaveAction = v), false);
      }
    }

    public override List<Node> GetConnectorNodes(ref string disableReason)
    {
      return Element.GetConnectorNodes();
    }

    /// <summary>
    /// Only AttributeOfVariable objects pass; anything else fails with a message, and Drop likewise
    /// ignores other types.
    /// </summary>
    public override Result Accepts(object obj)
    {
      return obj is AttributeOfVariable
        ? Result.Success()
        : Result.Failure("Widget only accepts attribute paths.");
    }

    public override void Drop(object obj, System.Drawing.Point location)
    {
      if (obj is AttributeOfVariable attributeOfVariable)
        SetValue(attributeOfVariable);
    }

    /// <summary>
    /// Wraps the assignment in an undo step labelled "attribute"; null may be assigned.
    /// </summary>
    private void SetValue([CanBeNull] AttributeOfVariable attributeOfVariable)
    {
      UndoManager.PropDo(Element, "attribute", () => Element.AttributeValue = attributeOfVariable);
    }
  }
}
