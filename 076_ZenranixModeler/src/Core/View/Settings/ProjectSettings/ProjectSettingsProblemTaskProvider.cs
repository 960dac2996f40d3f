/*
 * Offers a manual action for the problem where project settings hold duplicate default action
 * colors. CreateTaskHandlers yields one pairing of a problem description with a registration
 * callback. When that problem is reported, the callback finds the settings object behind it. It
 * then registers an action that opens a dialog listing the duplicate color entries by action type
 * and color caption.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Settings.ProjectSettings
{
    [Service]
    class ProjectSettingsProblemTaskProvider : ProblemTaskProviderBase
    {
        private readonly IDialogManager dialogManager;

        public ProjectSettingsProblemTaskProvider(IDialogManager dialogManager)
        {
            this.dialogManager = dialogManager;
        }

        protected override IEnumerable<(ProblemDescription description, Action<IProblemInfo, ITaskRegistry> register)> CreateTaskHandlers()
        {
            yield return (
                ProblemDescriptions.CE3947__PROJECT_SETTINGS_HAVE_DUPLICATE_DEFAULT_ACTION_COLORS(string.Empty),
                (problem, registry) =>
                {
                    // The settings object is resolved once, at registration time. The action's
                    // closure captures it, so the dialog later works on that same object.
                    var settings = GetSourceObject<ModelerProjectSettings>(problem);
                    registry.RegisterAction("Manually remove duplicate default colors.", () =>
                    {
                        DeleteDuplicatesForm<ActionActivityDefaultColor>.ShowDeleteDuplicatesDialog(dialogManager, settings.ActionActivityDefaultColors, "Action type", ModelerProjectSettings.GetActionDescription, "Color", a => EnumUtil.GetCaption(a.BackgroundColor));
                    });
                }
            );
        }
    }
}
