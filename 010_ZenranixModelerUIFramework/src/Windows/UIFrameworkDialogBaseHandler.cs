using Zenranix.Modeler.Utility.Gui;

namespace Zenranix.Modeler.UIFramework.Windows
{
	/// <summary>
	/// The WPF window of a spec-driven dialog: a dialog window like any other DialogBase.
	/// </summary>
	[PlatformHandler(typeof(UIFrameworkDialogBase.IUIFrameworkDialogBaseHandler))]
	internal class UIFrameworkDialogBaseHandler : DialogBaseHandler, UIFrameworkDialogBase.IUIFrameworkDialogBaseHandler
	{
	}
}
