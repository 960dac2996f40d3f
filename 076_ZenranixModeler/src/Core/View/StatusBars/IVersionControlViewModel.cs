/*
 * Creates the Eto control that presents version control.
 */
using Eto.Forms;

namespace Zenranix.Modeler.Core.View.StatusBars
{
    public interface IVersionControlViewModel
    {
        Control CreateControl();
    }
}
