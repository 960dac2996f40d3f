using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
using Zenranix.Modeler.WebUI.Forms.PageSettingss;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.ActionButtons;

namespace Zenranix.Modeler.WebUI.Forms.Actions
{
    /// <summary>
    /// What an action container (a button, an event of a widget) offers its client action: the
    /// name it is shown under, the entity of the object it acts on, and the configuration for the
    /// flow or page that the action calls.
    /// </summary>
    public class ActionConfig
    {
        public ActionConfig(IEntity enclosingEntity, LocalizableString actionName)
            : this(enclosingEntity, enclosingEntity, actionName)
        {
        }

        public ActionConfig(IEntity entity, IEntity enclosingEntity, string actionName = "On click")
        {
            Entity = entity;
            EnclosingEntity = enclosingEntity;
            ActionName = actionName;
            FlowConfig = new FlowSettingsConfig(ActionName);
            PageConfig = new PageSettingsConfig(ActionName) { ContextEntity = entity };
        }

        public LocalizableString ActionName { get; }

        /// <summary>
        /// The entity of the object the action acts on; null when there is none.
        /// </summary>
        public IEntity Entity { get; }

        public IEntity EnclosingEntity { get; }

        public FlowSettingsConfig FlowConfig { get; }

        public FlowSettingsConfig MicroflowConfig => FlowConfig;

        public PageSettingsConfig PageConfig { get; }

        public bool SupportsDisabledDuringAction { get; set; }

        /// <summary>
        /// Whether a container with no action (do nothing) is reported.
        /// </summary>
        public bool WarnAboutNoAction { get; set; }

        /// <summary>
        /// The grid button the action is on, when it is on one.
        /// </summary>
        public GridActionButton GridActionButton { get; set; }
    }
}
