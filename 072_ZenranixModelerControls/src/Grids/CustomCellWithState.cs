/*
 * Base for custom grid cells whose control is enabled or disabled per row by a predicate passed to
 * the constructor, and which can report a display string for a row item.
 */
using System;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Controls.Grids.Cells;

namespace Zenranix.Modeler.Controls.Grids;

internal abstract class CustomCellWithState<TObj> : CustomCell, ICustomCell
{
    private readonly Func<TObj, Boolean> isEnabled;

    protected CustomCellWithState(Func<TObj, Boolean> isEnabled) => this.isEnabled = isEnabled;

    protected override void OnConfigureCell(CellEventArgs args, Control control)
    {
        base.OnConfigureCell(args, control);
        // Rows whose item is not a TObj, and cells without a control, keep the enabled state they
        // already have.
        if (args.Item is not TObj item || control is null)
        {
            return;
        }

        control.Enabled = isEnabled(item);
    }

    protected virtual string GetDisplayValue(TObj item)
    {
        return string.Empty;
    }

    /// <summary>
    /// Untyped entry point for the ICustomCell contract. An item of the wrong type gives an empty
    /// string instead of throwing.
    /// </summary>
    public string GetDisplayValue(object item)
    {
        if (item is not TObj tObj)
        {
            return string.Empty;
        }

        return GetDisplayValue(tObj);
    }
}
