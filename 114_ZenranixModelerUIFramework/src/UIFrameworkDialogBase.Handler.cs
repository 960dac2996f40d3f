using Zenranix.Modeler.Controls.Dialogs;

namespace Zenranix.Modeler.UIFramework
{
    internal partial class UIFrameworkDialogBase
    {
        /// <summary>
        /// The platform handler of a spec-driven dialog: a dialog handler (see the [Handler] attribute).
        /// </summary>
        public interface IUIFrameworkDialogBaseHandler : DialogBase.IDialogBaseHandler
        {
        }
    }
}
