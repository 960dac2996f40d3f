/*
 * Gives Tablet, Phone and Hybrid navigation profiles that have no home page document the home page
 * of the single Responsive profile. Role-based home pages are copied as well when the target
 * profile has none.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Navigation;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.WebUI.Navigation;
using Zenranix.Modeler.WebUI.Projects;
using Zenranix.Modeler.WebUI.Util;

namespace Zenranix.Modeler.WebUI
{
	internal class SetTabletAndPhoneHomePageConversion : IOneTimeConversion
	{
		public string Name
		{
			get
			{
				return "SetTabletAndPhoneHomePageConversion";
			}
		}

		public void Convert(IProject project)
		{
			// Single throws unless there is exactly one Responsive profile.
			var sourceProfile = project.GetNavigation().GetProfiles(ProfileKind.Responsive).Single();

			SetHomePages(ProfileKind.Tablet, sourceProfile);
			SetHomePages(ProfileKind.Phone, sourceProfile);
            SetHomePages(ProfileKind.Hybrid, sourceProfile);
		}

		private static void SetHomePages(ProfileKind kind, NavigationProfile sourceProfile)
		{
			// Profiles that already have a home page document are left alone.
			sourceProfile.GetProject().GetNavigation().GetProfiles(kind)
				.Where(profile => profile.HomePage.DocumentId == null)
				.ForEach(profile => SetHomePage(sourceProfile, profile));
		}

		private static void SetHomePage(NavigationProfile sourceProfile, NavigationProfile profile)
		{
			profile.HomePage.DocumentId = sourceProfile.HomePage.DocumentId;

			// Role-based home pages are copied only into an empty list, so existing entries are
			// never merged or overwritten.
			if (!profile.RoleBasedHomePages.Any())
			{
				sourceProfile.RoleBasedHomePages.Select(roleBasedHomePage => roleBasedHomePage.MakeCopy(profile)).ForEach(profile.RoleBasedHomePages.Add);
			}
		}
	}
}
