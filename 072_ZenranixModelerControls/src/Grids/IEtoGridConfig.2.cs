/*
 * Internal grid setup: its columns, a fresh list of row objects, read-only cell shading, toolbar
 * visibility, and a hook to add context menu items per object.
 */
using System.Collections.Generic;
using Eto.Forms;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls.Grids
{
    internal interface IEtoGridConfig
    {
        ReadOnlyList<IEtoGridColumn> Columns { get; }

        List<object> GetObjects();

        bool UseGrayBackColorForReadOnlyCells { get; }
        
        bool ShowToolbar { get; }

        void RaiseContextMenuShowing(object obj, List<ToolItem> items);
    }
}
