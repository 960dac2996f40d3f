/*
 * Action that calls a microflow. It stores a MicroflowSettings object and delegates checking, JSON
 * writing, control collection and task registration to it. Each of those calls receives a
 * MicroflowSettingsConfig that is built anew from the container's action config. Export roles come
 * from the resolved microflow unless security is CheckNothing or no microflow is set.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
using Newtonsoft.Json;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.Actions
{
    [ModelClass("Forms", "MicroflowAction")]
    [UINameAttribute("Call a microflow")]
    public class MicroflowAction : ActionBase
    {
        public MicroflowAction(IActionContainer container, MicroflowIdentifier microflowId)
            : base(container)
        {
            // microflowId may be null; the protected constructor passes null.
            MicroflowSettings = new MicroflowSettings(this, microflowId);
        }

        /// <summary>
        /// Used for components compliance.
        /// </summary>
        [UsedImplicitly]
        protected MicroflowAction(IActionContainer container)
            : this(container, null)
        {
        }

        #region Modeler properties

        [ModelProperty("MicroflowSettings", RetentionType.StoreInDatabase)]
        public MicroflowSettings MicroflowSettings { get; internal set; }

        #endregion

        /// <summary>
        /// Every read creates a new config object. It copies the flags and return type from the
        /// action config's microflow config and the entity and enclosing entity from the action
        /// config itself, so changes to the container's config show up on the next access.
        /// </summary>
        private MicroflowSettingsConfig MicroflowConfig
        {
            get
            {
                // The container's action config, in the settings config the old microflow
                // settings take.
                var actionConfig = Container.GetActionConfig(null);
                var flowConfig = actionConfig.MicroflowConfig;
                return new MicroflowSettingsConfig(flowConfig.PropertyName.ToString())
                {
                    RequiredMessage = flowConfig.RequiredMessage,
                    SupportsValidation = flowConfig.SupportsValidation,
                    SupportsProgress = flowConfig.SupportsProgress,
                    SupportsAsynchronous = flowConfig.SupportsAsynchronous,
                    SupportsConfirmation = flowConfig.SupportsConfirmation,
                    ReturnType = flowConfig.ReturnType,
                    GridActionButton = flowConfig.GridActionButton,
                    Entity = actionConfig.Entity,
                    EnclosingEntity = actionConfig.EnclosingEntity,
                };
            }
        }

        public override void Check(IProblems problems)
        {
            MicroflowSettings.Check(problems, this, MicroflowConfig);
        }

        public override void WriteProperties(JsonWriter writer, string languageCode, string propertyName)
        {
            writer.WriteStartObjectProperty(propertyName);
            // The settings are written nested under the key "microflow" inside an object named
            // propertyName, so the caller's propertyName becomes the outer key.
            MicroflowSettings.WritePropertiesObject(writer, languageCode, "microflow", MicroflowConfig);
            writer.WriteEndObject();
        }

        public override void CollectControls(IGroup group)
        {
            MicroflowSettingsUtil.CollectControls(MicroflowSettings, group, "Microflow", MicroflowConfig);
        }

        public override void RegisterTasks(TaskRegistry registry)
        {
            base.RegisterTasks(registry);
            MicroflowSettingsUtil.RegisterTasks(MicroflowSettings, registry, MicroflowConfig, "");
        }

        public override IEnumerable<UserRoleIdentifier> GetExportRoles()
        {
            // Null is returned both when security is CheckNothing and when no microflow is set.
            // Callers therefore get null, rather than an empty list, in those cases.
            if (this.GetProject().Security.SecurityLevel == Zenranix.Modeler.Projects.Security.SecurityLevel.CheckNothing ||
                MicroflowSettings.MicroflowId == null)
                return null;

            // Resolve is called relative to this action; an unresolved microflow allows no roles.
            var microflow = MicroflowSettings.MicroflowId.Resolve(this);
            // A microflow ID that does not resolve gives an empty list, which differs from the
            // null returned above.
            if (microflow == null)
                return new List<UserRoleIdentifier>();
            return microflow.GetAllowedUserRoleIds();
        }
    }
}
