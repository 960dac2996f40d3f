/*
 * Declares one method that takes a Windows Forms control to register.
 */
using System.Windows.Forms;

namespace Zenranix.Modeler.Core.Gui
{
    public interface IMainFormExtension
    {
        void RegisterUserControl(Control control);
    }
}
