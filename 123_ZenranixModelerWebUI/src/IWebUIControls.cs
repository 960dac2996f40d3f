/*
 * Shows a notification to the user, with an icon that defaults to null.
 */
using System.Drawing;

namespace Zenranix.Modeler.WebUI
{
	internal interface IWebUIControls
	{
		void ShowNotification(string message, Image icon = null);
	}
}
