/*
 * An action button widget whose click behaviour is a contained, undo-tracked client action, stored
 * with an ARIA role and optional native accessibility settings. The private constructor creates
 * all three undo-aware fields, and both public constructors chain to it before setting captions.
 * Assigning the action or accessibility settings makes this button their container. Problem
 * checks, role restrictions, named-user needs and visibility constraints are delegated to the
 * action, and the same state is exported either as a native "Button" widget or as a web
 * "ActionButton" plugin widget.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.Widgets.FormCalls;
using Zenranix.Modeler.WebUI.Pages;
using Zenranix.Modeler.WebUI.PluginWidgets;
using Zenranix.Modeler.WebUI.PluginWidgets.Builder;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.ActionButtons
{
    [SupportedOn(FeatureContext.All)]
    [ModelClass("Forms", "ActionButton", SdkName = "Pages$ActionButton")]
    public sealed class ActionButton : Button,
        IActionContainer,
        IExportAsPluginWidget,
        IExportAsNativeWidget,
        INativeAccessible
    {
        /// <summary>
        /// The initial value of the ARIA role field; the web export passes the role alongside a
        /// flag that is true only for link rendering.
        /// </summary>
        public const ButtonAriaRoleType DEFAULT_ARIA_ROLE = ButtonAriaRoleType.Button;

        private readonly UndoAware<ClientAction> _action;
        private readonly UndoAware<ButtonAriaRoleType> _ariaRole;
        private readonly UndoAware<AccessibilitySettings> _nativeAccessibilitySettings;

        public ActionButton(IWidgetContainer container, string languageCode, string caption = "Button") : this(container)
        {
            // Only the given language code receives the caption; for example, calling with "en_US"
            // and the default caption sets "Button" for en_US alone.
            UndoManager.JustDo(this, () =>
            {
                Caption.TemplateText.Set(languageCode, caption);
            });
        }

        /// <summary>
        /// The form the widget registry makes new buttons with: with init, the caption starts as
        /// "Button" in English and Dutch, as the other buttons' captions do.
        /// </summary>
        public ActionButton(IWidgetContainer container, bool init) : this(container)
        {
            if (init)
            {
                Caption.TemplateText.Set("en_US", "Button");
                Caption.TemplateText.Set("nl_NL", "Knop");
            }
        }

        private ActionButton(IWidgetContainer container) : base(container)
        {
            // Starting with a do-nothing action keeps Action non-null from construction on, which
            // Check, NeedsNamedUser, GetAllowedRoles and AdditionalVisibilityConstraint rely on
            // because they dereference it without a null test.
            _action = new UndoAware<ClientAction>(this, new DoNothingClientAction(this), false);
            _ariaRole = new UndoAware<ButtonAriaRoleType>(this, DEFAULT_ARIA_ROLE, false);
            // Null here means the button has no native accessibility settings; the property setter
            // and Check both accept that state.
            _nativeAccessibilitySettings = new UndoAware<AccessibilitySettings>(this, null, false);
        }

        PluginWidgetCondition IExportAsPluginWidget.ExportCondition => PluginWidgetCondition.Always;

        [ModelProperty("Action", RetentionType.Contained, SdkName = "action")]
        private ClientAction ActionStorage
        {
            get { return _action.Value; }
            set
            {
                // Rejecting null preserves the invariant that the button always holds an action; a
                // valid value is stored first and then has its Container pointed at this button.
                if (value == null)
                    throw new ArgumentNullException(nameof(value));

                _action.Value = value;
                value.Container = this;
            }
        }

        public ClientAction Action
        {
            get => ActionStorage;
            set { ActionStorage = value; }
        }

        [ModelProperty("AriaRole", RetentionType.Contained, SdkName = "ariaRole")]
        public ButtonAriaRoleType AriaRole
        {
            get => _ariaRole.Value;
            set { _ariaRole.Value = value; }
        }

        [ModelProperty("NativeAccessibilitySettings", RetentionType.Contained, SdkName = "nativeAccessibilitySettings", Optional = true)]
        public AccessibilitySettings NativeAccessibilitySettings
        {
            get => _nativeAccessibilitySettings.Value;
            set
            {
                _nativeAccessibilitySettings.Value = value;
                // Only a non-null value is given this button as container, so assigning null
                // simply clears the settings.
                if (value != null)
                    value.Container = this;
            }
        }

        public override void Check(IProblems problems)
        {
            base.Check(problems);
            // The action is checked unconditionally because it is never null, while the
            // accessibility settings are checked only when present.
            Action.Check(problems);
            NativeAccessibilitySettings?.Check(problems);
        }

        public ActionConfig GetActionConfig(ClientAction clientAction)
        {
            // Each call builds a new config for the enclosing entity, labelled "On click", that
            // allows confirmation, progress, asynchronous execution, validation and disabling the
            // button while the action runs.
            var actionConfig = new ActionConfig(FindEnclosingEntity(), "On click")
            {
                FlowConfig =
                {
                    SupportsConfirmation = true,
                    SupportsProgress = true,
                    SupportsAsynchronous = true,
                    SupportsValidation = true
                },
                SupportsDisabledDuringAction = true
            };
            return actionConfig;
        }

        public override bool NeedsNamedUser => Action.NeedsNamedUser;

        /// <summary>
        /// Always reports restrictions; the actual roles come from the action via GetAllowedRoles.
        /// </summary>
        public override bool HasRolesRestrictions => true;

        public override IEnumerable<UserRoleIdentifier> GetAllowedRoles()
        {
            return Action.GetAllowedRoles();
        }

        public override Option<MicroflowExpression> AdditionalVisibilityConstraint => Action.AdditionalVisibilityConstraint;

        public IEnumerable<PluginWidget> CreateNativeWidget(IExportContext context, IWidgetContainer container)
        {
            // Resolves the parameter of the enclosing form call argument to its placeholder; with
            // no enclosing argument the result is null.
            var placeholder = DocumentObjectUtil.FindContaining<FormCallArgument>(this)?.ParameterId.Resolve(this);
            // True only when that placeholder is the right header placeholder of native layout
            // content, in which case "Header" is passed to the common native properties instead of
            // null.
            bool isOnHeader = placeholder != null &&
                              (placeholder.Container as NativeLayoutContent)?.RightHeaderPlaceholder == placeholder;
            // Yields exactly one native widget built from the caption, icon, action and
            // accessibility settings.
            yield return new PluginWidgetBuilder(container, "Button")
                .WithNativeCommonPropertiesFrom(this, context, isOnHeader ? "Header" : null)
                .WithDynamicTextProperty("caption", Caption)
                .WithIconProperty("icon", Icon)
                .WithActionProperty("onClick", Action)
                .WithNativeAccessibilitySettings(NativeAccessibilitySettings)
                .Build();
        }

        PluginWidget IExportAsPluginWidget.CreatePluginWidget(IExportContext context, IWidgetContainer widgetContainer)
        {
            // The render type becomes "link" only for link rendering and "button" for every other
            // render type; the button class comes from the button style.
            return new PluginWidgetBuilder(widgetContainer, "ActionButton")
                .WithStringProperty("buttonId", context.GetExportID(this), multilineKey: true)
                .WithCommonPropertiesFrom(this, multilineKey: true, hasTooltip: true)
                .WithStringProperty("renderType",
                    RenderType == RenderType.Link ? "link" : "button", multilineKey: true)
                .WithStringProperty("role", AriaRole.ToLowerString(),
                    RenderType == RenderType.Link)
                .WithStringProperty("buttonClass", ButtonStyleUtil.GetClass(this.ButtonStyle), multilineKey: true)
                .WithDynamicTextProperty("caption", Caption)
                .WithStaticTextProperty("tooltip", TooltipText, multilineKey: true)
                .WithIconProperty("icon", Icon)
                .WithActionProperty("action", Action,
                    multilineKey: true)
                .Build();
        }

        public bool DefaultAccessibility => true;

        public override string GetHelpPageName() => "button-widgets";
    }
}
