/*
 * Flashes the window of the given Eto form.
 */
using Eto.Forms;

namespace Zenranix.Modeler.Core.View.Taskbar
{
    public interface IWindowFlasher
    {
        void FlashWindow(Form form);
    }
}
