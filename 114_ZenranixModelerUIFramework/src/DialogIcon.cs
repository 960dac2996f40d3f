using Eto;

namespace Zenranix.Modeler.UIFramework
{
    /// <summary>
    /// Hands out the platform's icon for a kind of message dialog (information, warning, error,
    /// question); the platform handler draws it.
    /// </summary>
    [Handler(typeof(IDialogIconHandler))]
    public class DialogIcon : Widget
    {
        private new IDialogIconHandler Handler => (IDialogIconHandler)base.Handler;

        public Theming.Icon GetIcon(DialogType dialogType) => Handler.GetIcon(dialogType);

        public interface IDialogIconHandler : Widget.IHandler
        {
            Theming.Icon GetIcon(DialogType dialogType);
        }
    }
}
