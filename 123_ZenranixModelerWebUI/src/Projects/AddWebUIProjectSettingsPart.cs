/*
 * One-time project conversion that replaces the Web UI settings part with a newly constructed one,
 * so values held by the old part are not carried over. It then adds the new part to the project
 * settings and repairs ID conflicts.
 */
using System.Linq;

using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.WebUI.Projects
{
    class AddWebUIProjectSettingsPart : OneTimeConversionBase
    {
        public override string Name
        {
            get { return "AddWebUIProjectSettingsPart"; }
        }

        public override void Convert(IProject project)
        {
            IProjectSettings settings = project.Settings;

            // Remove any old-existing part
            IProjectSettingsPart part = settings.SettingsParts.FirstOrDefault(p => p is WebUIProjectSettingsPart);
            if (part != null)
                settings.SettingsParts.Remove(part);

            // Reset
            WebUIProjectSettingsPart webuListPart = new WebUIProjectSettingsPart(settings);

            // Make unique settings part by using fixed id
            webuListPart.ID = GuidUtil.Create(settings.ID, "WebUIProjectSettingsPart");

            // Added before FixIDs runs, so the new part is already in the settings when ID
            // conflicts are resolved.
            settings.SettingsParts.Add(webuListPart);

            // Fix ID conflicts
            FixIDs(webuListPart);
        }
    }
}
