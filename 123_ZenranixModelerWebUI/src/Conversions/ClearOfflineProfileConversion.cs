/*
 * Resets the project's offline phone navigation profile to a disabled, empty state: it is switched
 * off, its home page document is unset, and all its role-based home pages and menu items are
 * removed.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.WebUI.Navigation;
using Zenranix.Modeler.WebUI.Projects;

namespace Zenranix.Modeler.WebUI.Conversions
{
  class ClearOfflineProfileConversion : OneTimeConversionBase
  {
    public override string Name => nameof(ClearOfflineProfileConversion);

    public override void Convert(IProject project)
    {
      var offlineProfile = project.GetNavigation().OfflinePhoneProfile;
      offlineProfile.Enabled = false;
      offlineProfile.HomePage.DocumentId = null;
      offlineProfile.RoleBasedHomePages.Clear();
      offlineProfile.MenuItemCollection.Clear();
    }
  }
}
