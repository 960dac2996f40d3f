/*
 * Internal dialog manager that shows a form spec or a Windows Forms form.
 */
using System.Windows.Forms;

namespace Zenranix.Modeler.UIFramework
{
    internal interface IDialogManagerInternal : IDialogManager
    {
        bool ShowDialog(IFormSpec formSpec);

        bool ShowDialog(Form form);

        DialogResult ShowDialogTopLevel(Form form);
    }
}
