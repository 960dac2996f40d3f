/*
 * Adds an "Events" submenu to attribute widget views, holding the on-change, on-enter and on-leave
 * microflow settings tasks, and then defers to the attribute view for the rest.
 */
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets
{
    public abstract class InputWidgetView<TWidget> : AttributeWidgetView<TWidget>
        where TWidget : InputWidget
    {
        private const string EVENT_CATEGORY = "event";

        protected InputWidgetView(IFormsContainerView container, TWidget widget)
            : base(container, widget)
        {
        }

        public override void RegisterTasks(TaskRegistry registry, TabbedEditorControl tabbedEditor, Point location)
        {
            // Each event gets its own category inside the submenu, keyed by its config's
            // PropertyName and ordered 1, 2, 3, so the tasks that each settings object registers
            // land under the matching group.
            registry.RegisterCategory(EVENT_CATEGORY, 20);
            var menuRegistry = registry.RegisterMenu(EVENT_CATEGORY, "Events");
            menuRegistry.RegisterCategory(Element.OnChangeMicroflowConfig.PropertyName, 1);
            Element.OnChangeMicroflowSettings.RegisterTasks(menuRegistry, Element.OnChangeMicroflowConfig, "on-change");
            menuRegistry.RegisterCategory(Element.OnEnterMicroflowConfig.PropertyName, 2);
            Element.OnEnterMicroflowSettings.RegisterTasks(menuRegistry, Element.OnEnterMicroflowConfig, "on-enter");
            menuRegistry.RegisterCategory(Element.OnLeaveMicroflowConfig.PropertyName, 3);
            Element.OnLeaveMicroflowSettings.RegisterTasks(menuRegistry, Element.OnLeaveMicroflowConfig, "on-leave");

            // The base is called last, so the attribute and label tasks are registered after the
            // events menu.
            base.RegisterTasks(registry, tabbedEditor, location);
        }
    }
}
