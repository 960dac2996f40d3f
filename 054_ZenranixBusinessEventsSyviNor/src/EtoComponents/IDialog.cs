/*
 * Supplies a dialog's title and controls; OnOkClick returns a bool when OK is pressed.
 */
using Eto.Forms;

namespace Zenranix.BusinessEvents.SyviNor.EtoComponents;

public interface IDialog
{
    string Title { get; }
    IEnumerable<Control> GetContents();
    bool OnOkClick();
}
