/*
 * Describes a check box grid column through nullable boolean bindings for its checked and
 * read-only state, plus an editable flag.
 */
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Grids.Columns
{
    public interface IEtoCheckBoxColumn
    {
        IndirectBinding<bool?> CheckedBinding { get; }
        IndirectBinding<bool?> ReadOnlyBinding { get; }
        bool Editable { get; }
    }
}
