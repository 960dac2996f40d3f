/*
 * Holds one named grid filter: a row predicate, mutable Enabled and Checked flags, and a callback
 * run when the filter is toggled from the filter menu.
 */
using System;

namespace Zenranix.Modeler.Controls.Grids;

public class GridFilter<TObj>
{
    public string FilterName { get; }
    public bool Enabled { get; set; }
    public bool Checked { get; set; } 
    public Action OnCheckedCallback { get; }
    public Predicate<TObj> FilterCallback { get; }

    public GridFilter(string filterName, bool enabled, bool @checked, Action onCheckedCallback, Predicate<TObj> filterCallback)
    {
        FilterName = filterName;
        Enabled = enabled;
        Checked = @checked;
        OnCheckedCallback = onCheckedCallback;
        FilterCallback = filterCallback;
    }
}
