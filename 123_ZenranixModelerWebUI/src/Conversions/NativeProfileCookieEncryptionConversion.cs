/*
 * Turns on session cookie encryption for each native profile that has both database encryption and
 * local file encryption enabled.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.WebUI.Native.Navigation;
using Zenranix.Modeler.WebUI.Projects;
using MoreLinq;

namespace Zenranix.Modeler.WebUI.Conversions;

internal class NativeProfileCookieEncryptionConversion : OneTimeConversionBase
{
	public override string Name => "NativeProfileCookieEncryptionConversion";

	public override void Convert(IProject project)
	{
		project.GetNavigation().NativeProfiles.ForEach(
			(NativeNavigationProfile profile) =>
			{
				// Profiles missing either flag are left unchanged; this never switches the setting
				// off.
				if (profile.EncryptionDbEnabled && profile.EnableLocalFileEncryption)
					profile.SessionCookieEncryptionEnabled = true;
			});
	}
}
