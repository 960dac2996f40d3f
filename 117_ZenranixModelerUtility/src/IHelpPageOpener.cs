/*
 * Declares the contract for exposing support and troubleshooting URIs and opening help, how-to,
 * support and troubleshooting pages.
 */
using System;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Utility
{
	public interface IHelpPageOpener
	{
		Uri SupportPageUrl { get; }
		Uri TroubleshootingPageUrl { get; }

		void OpenHelpPage(string pageNameOrUrl);
		void OpenHowToPage(string howToName);
		void OpenSupportPage();
		void OpenTroubleshootingPage();
	}
}
