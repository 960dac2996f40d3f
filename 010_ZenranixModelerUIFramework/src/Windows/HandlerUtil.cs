/*
 * Registers a factory on the detected Eto platform for each of three dialog handler interfaces, so
 * those dialogs get these WPF handlers, with a new handler built on each request.
 */
using Eto;
using Zenranix.Modeler.Controls.Dialogs;
using static Zenranix.Modeler.Controls.Dialogs.TransparentDialog;

namespace Zenranix.Modeler.UIFramework.Windows
{
    public static class HandlerUtil
    {
        public static void RegisterDialogHandlers()
        {
            var d = Platform.Detect;

            d.Add<DialogBase.IDialogBaseHandler>(() => new DialogBaseHandler());
            d.Add<ITransparentDialogHandler>(() => new TransparentDialogHandler());
            d.Add<DialogIcon.IDialogIconHandler>(() => new DialogIconHandler());
        }
    }
}
