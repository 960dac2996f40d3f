using System;
using Generic.DI.Attributes;

namespace Zenranix.Modeler.Utility.Help
{
	/// <summary>
	/// An implementetion of this interface is responsible for help page opening.
	/// </summary>
	public interface IHelpPageOpener
	{
		/// <summary>
		/// Support page URL
		/// </summary>
		Uri SupportPageUrl { get; }

		/// <summary>
		/// Troubleshooting page URL
		/// </summary>
		Uri TroubleshootingPageUrl { get; }

		/// <summary>
		/// Open help page based on provided page string.
		/// </summary>
		/// <param name="pageNameOrUrl">Page string from help map file.</param>
		/// <param name="formTitle">Title of the current form to be display in case of showing special message for unavailable page.</param>
		void OpenHelpPage(string pageNameOrUrl, string formTitle = null);

		/// <summary>
		/// Gets the Uri for the given help page
		/// </summary>
		/// <param name="pageNameOrUrl">Page string from help map file.</param>
		/// <returns>The uri for the given help page, as fetched from the help map</returns>
		Uri GetHelpPageUri(string pageNameOrUrl);
	}
}
