/*
 * Exposes a mutable Collection of Eto GridColumn objects for types that have columns.
 */
using System.Collections.ObjectModel;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Grids
{
    public interface IHasColumns
    {
        Collection<GridColumn> Columns { get; }
    }
}
