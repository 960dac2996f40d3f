/*
 * Declares a grid cell contract that turns a row item into its display text.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls.Grids.Cells
{
    internal interface ICustomCell
    {
        string GetDisplayValue(object item);
    }
}
