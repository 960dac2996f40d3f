/*
 * Returns the Eto control that an object provides, through GetControl.
 */
using Eto.Forms;

namespace Zenranix.Modeler.Controls;

public interface IControl
{
    Control GetControl();
}
