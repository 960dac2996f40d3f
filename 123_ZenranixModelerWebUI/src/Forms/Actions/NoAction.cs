/*
 * Action that does nothing. It writes no properties, collects no controls and returns null export
 * roles. Check adds a warning only when the container's action config has WarnAboutNoAction set.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Newtonsoft.Json;

namespace Zenranix.Modeler.WebUI.Forms.Actions
{
    [ModelClass("Forms", "NoAction")]
    [UINameAttribute("Do nothing")]
    public class NoAction : ActionBase
    {
        private const string ACTION_PROPERTY_NAME = "On click";

        public NoAction(IActionContainer container)
            : base(container)
        {
        }

        public override void Check(IProblems problems)
        {
            var actionConfig = this.Container.GetActionConfig(null);
            if (actionConfig.WarnAboutNoAction)
            {
                // The warning reads "No 'On click' action specified." and is placed at the
                // container, not at this action.
                problems.AddWarning("No '{0}' action specified.", ACTION_PROPERTY_NAME).At(this.Container);
            }
        }

        /// <summary>
        /// The method is intentionally empty: writing no properties means not even the propertyName
        /// key is emitted.
        /// </summary>
        public override void WriteProperties(JsonWriter writer, string languageCode, string propertyName)
        {
        }

        public override void CollectControls(IGroup group)
        {
        }

        public override IEnumerable<UserRoleIdentifier> GetExportRoles()
        {
            return null;
        }
    }
}
