/*
 * Retrieves navigation profiles from a navigation document; each provider also reports an integer
 * Weight alongside the profiles it returns.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Navigation;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Navigation
{
	/// <summary>
	/// Provider that delivers navigation profiles
	/// </summary>
	[RegisterAll]
	public interface INavigationProfileProvider
	{
		IEnumerable<NavigationProfileBase> RetrieveProfiles(NavigationDocument navigationDocument);

		int Weight { get; }
	}
}
