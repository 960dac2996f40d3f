using System;
using System.ComponentModel;
#nullable enable

namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// The ways a toolbox tab can present its elements.
    /// </summary>
    [Flags]
    public enum ToolboxTabMode
    {
        [Description("list")]
        ListView = 1,

        [Description("tile")]
        TileView = 2,

        /// <summary>
        /// All = ListView | TileView = 3. A value of 0 means no mode is set.
        /// </summary>
        All = ListView | TileView
    }
}
