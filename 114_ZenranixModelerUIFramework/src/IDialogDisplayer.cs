/*
 * Internal contract for showing a DialogBase, or an Eto CommonDialog with a bool result.
 */
using Eto.Forms;
using Zenranix.Modeler.Controls.Dialogs;

namespace Zenranix.Modeler.UIFramework
{
    internal interface IDialogDisplayer
    {
        void ShowDialog(DialogBase dialog);

        bool ShowDialog(CommonDialog dialog);
    }
}
