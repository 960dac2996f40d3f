/*
 * Copies the home page of the single Responsive navigation profile to Tablet, Phone and Hybrid
 * profiles that have no home page document yet.
 */
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Navigation;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Navigation;
using Zenranix.Modeler.WebUI.Projects;

namespace Zenranix.Modeler.WebUI.Conversions
{
	class SetTabletAndPhoneHomePageConversion : OneTimeConversionBase
	{
		public override string Name
		{
			get { return "SetTabletAndPhoneHomePageConversion"; }
		}

		public override void Convert(IProject project)
		{
			// Single() throws unless the project has exactly one Responsive profile.
			NavigationProfile navigationProfile = project
				.GetNavigation()
				.GetProfiles(ProfileKind.Responsive)
				.Single();

			SetHomePages(ProfileKind.Tablet, navigationProfile);
			SetHomePages(ProfileKind.Phone, navigationProfile);
			SetHomePages(ProfileKind.Hybrid, navigationProfile);
		}

		private static void SetHomePages(ProfileKind kind, NavigationProfile sourceProfile)
		{
			sourceProfile
				.GetProject()
				.GetNavigation()
				.GetProfiles(kind)
				.Where(profile => profile.HomePage.DocumentId == null)
				.ForEach(profile =>
				{
					SetHomePage(sourceProfile, profile);
				});
		}

		private static void SetHomePage(NavigationProfile sourceProfile, NavigationProfile profile)
		{
			// The document id is copied even when the source's own id is null.
			profile.HomePage.DocumentId = sourceProfile.HomePage.DocumentId;

			// Role-based home pages are copied only into a profile that has none, so the list is
			// never merged or duplicated. Each entry is duplicated through Replicator.MakeCopy
			// with the target profile as its second argument.
			if (!profile.RoleBasedHomePages.Any())
			{
				sourceProfile
					.RoleBasedHomePages
					.Select(roleBasedHomePage => Replicator.MakeCopy(roleBasedHomePage, profile))
					.ForEach(profile.RoleBasedHomePages.Add);
			}
		}
	}
}
