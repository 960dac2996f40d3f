/*
 * For each native navigation profile, moves the legacy home page reference into a new
 * NativeHomePage and each role-based page reference from OldPage to DocumentId, clearing the old
 * fields.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.WebUI.Native.Navigation;
using Zenranix.Modeler.WebUI.Projects;
using MoreLinq;

namespace Zenranix.Modeler.WebUI.Conversions;

internal class NativeNanoflowHomePageConversion : OneTimeConversionBase
{
	public override string Name => "NativeNanoflowHomePageConversion";

	public override void Convert(IProject project)
	{
		project.GetNavigation().NativeProfiles.ForEach(
			profile =>
			{
				profile.NativeHomePage = new NativeHomePage(profile)
				{
					DocumentId = profile.OldHomePage
				};
				profile.OldHomePage = null;
				profile.RoleBasedNativeHomePages.ForEach(
					roleBasedPage =>
					{
						roleBasedPage.DocumentId = roleBasedPage.OldPage;
						roleBasedPage.OldPage = null;
					});
				// Called once per profile after all its fields are rewritten, so it also covers
				// the newly created home page.
				FixIDs(profile);
			});
	}
}
