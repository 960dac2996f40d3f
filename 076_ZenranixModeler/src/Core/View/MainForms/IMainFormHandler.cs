/*
 * Contract with one call that sets the main menu bar.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Core.View.MainForms
{
    public interface IMainFormHandler
    {
        void SetMainMenu(Eto.Forms.MenuBar mainMenu);
    }
}
