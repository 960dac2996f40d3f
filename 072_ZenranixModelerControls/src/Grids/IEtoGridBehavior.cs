/*
 * Adds behavior to a GridView when attached to it.
 */
using Eto.Forms;

#pragma warning disable IDE1006

namespace Zenranix.Modeler.Controls.Grids;

public interface IEtoGridBehavior
{
    public void Attach(GridView gridView);
}
