/*
 * Gives every NavigationProfile in the project the progressive web app settings that
 * ProgressiveWebAppSettings.DefaultForNavigationProfile computes for it, one profile at a time,
 * and runs FixIDs on each profile after the assignment.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Navigation;
using Zenranix.Modeler.WebUI.ProgressiveWebApp;

namespace Zenranix.Modeler.WebUI.Conversions
{
    /// <summary>
    /// This upgrades navigationprofiles and sets their ProgressiveWebApp settings to the calculated default values
    /// </summary>
    public class ProgressiveWebAppSettingsConversion : OneTimeConversionBase
    {
        public override string Name =>
            "ProgressiveWebAppSettingsConversion";

        public override void Convert(IProject project) =>
            EnumerableUtil.ForEach(project.GetAllStorageObjects<NavigationProfile>(), SetDefaultProgressiveWebAppSettings);

        private void SetDefaultProgressiveWebAppSettings(NavigationProfile profile)
        {
            // The defaults are computed from the profile itself, and any settings it already had
            // are overwritten without a check.
            profile.ProgressiveWebAppSettings = ProgressiveWebAppSettings.DefaultForNavigationProfile(profile);
            FixIDs(profile);
        }
    }
}
