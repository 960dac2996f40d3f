/*
 * Registers a factory for each of four dialog-related handler interfaces with the detected Eto
 * platform. DialogBase, UIFrameworkDialogBase, DialogIcon and TransparentDialog widgets can then
 * resolve to these handler classes, so this needs to run before such widgets are created.
 */
using Eto;
using Zenranix.Modeler.Controls.Dialogs;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework.Windows
{
	/// <summary>
	/// Bindings for DialogBase and UIFrameworkDialogBase defined in UIFramework
	/// </summary>
	public static class DialogHandlersUtil
	{
		public static void RegisterDialogHandlers()
		{
			var platform = Eto.Platform.Detect;
			platform.Add<DialogBase.IDialogBaseHandler>(() => new DialogBaseHandler());
			platform.Add<UIFrameworkDialogBase.IUIFrameworkDialogBaseHandler>(() => new UIFrameworkDialogBaseHandler());
			platform.Add<DialogIcon.IDialogIconHandler>(() => new DialogIconHandler());
			platform.Add<TransparentDialog.ITransparentDialogHandler>(() => new TransparentDialogHandler());
		}
	}
}
