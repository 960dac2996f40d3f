/*
 * Shows modal dialogs over an owner window. DialogBase dialogs are run through the GUI thread
 * executor, given the app menu and shown modally, with debug log lines around the call. Common
 * dialogs are shown directly and report whether the user chose OK.
 */
using System.Linq;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Dialogs;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Controls.Windows;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.UIFramework;

/// <summary>
///     Dialog service for showing UI framework warnings
/// </summary>
[Service]
class DialogDisplayer : IDialogDisplayer
{
    private readonly IGuiThreadExecutor guiThreadExecutor;
    private readonly IAppMenuFactory appMenuFactory;
    private readonly ILogger logger;

    public DialogDisplayer(ILogManager logManager, IGuiThreadExecutor guiThreadExecutor, [NotNull] IAppMenuFactory appMenuFactory)
    {
        this.guiThreadExecutor = guiThreadExecutor;
        this.appMenuFactory = appMenuFactory;
        logger = logManager.GetCurrentClassLogger();
    }

    public void ShowDialog(DialogBase dialog)
    {
        guiThreadExecutor.Execute(() =>
        {
            dialog.SetAppMenu(appMenuFactory);
            logger.Debug("Start showing dialog");
            dialog.ShowModal(GetOwnerWindow());
            logger.Debug("Finished showing dialog");
        });
    }

    public bool ShowDialog(CommonDialog dialog)
    {
        // Any result other than DialogResult.Ok, such as Cancel, gives false.
        return dialog.ShowDialog(GetOwnerWindow()) == DialogResult.Ok;
    }

    /// <returns>Show windows modal using first window that may own other windows or mainform as fallback.</returns>
    private static Window GetOwnerWindow()
    {
        // With no open window there is no owner, and null is returned.
        var lastWindow = Application.Instance.Windows.LastOrDefault() ;
        if (lastWindow == null) return null;
        // A last window becomes the owner only if it implements IWindowProperties with CanBeOwner
        // true; one that cannot own, or does not implement the interface, yields the main form.
        return lastWindow switch
        {
            IWindowProperties {CanBeOwner:false} => Application.Instance.MainForm,
            IWindowProperties => lastWindow,
            _ => Application.Instance.MainForm
        };
    }
}
