using Eto.Forms;
using Zenranix.Modeler.Controls.Dialogs;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.UIFramework;

/// <summary>
/// Helper methods defined in UIFramework that do not fit the interfaces
/// </summary>
public static class DialogUtils
{
	/// <summary>
	/// Resolved on every access rather than cached.
	/// </summary>
	private static IDialogManager DialogManager => DIContainer.ServiceLocator.ObsoleteResolve<IDialogManager>();

    /// <summary>
    /// Static entry point for callers without an injected IDialogManager.
    /// </summary>
    public static bool ObsoleteShowEtoDialog(this IFormSpec formSpec)
    {
        return DialogManager.ShowEtoDialog(formSpec);
    }

    /// <summary>
    /// Displays the form spec as a modal dialog; true when it was closed with OK.
    /// </summary>
    public static bool ShowEtoDialog(this IFormSpec formSpec) => DialogManager.ShowEtoDialog(formSpec);

    /// <summary>
    /// Displays the form spec as a modal dialog; true when it was closed with OK.
    /// </summary>
    public static bool ShowDialog(IFormSpec formSpec) => DialogManager.ShowEtoDialog(formSpec);

    /// <summary>
    /// Displays the dialog modally.
    /// </summary>
    public static void ShowEtoDialog(DialogBase dialog) => DialogManager.ShowEtoDialog(dialog);
}
