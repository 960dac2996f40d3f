#nullable enable

namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// The width of a toolbox tile.
    /// </summary>
    public enum ToolboxTileWidth
    {
        /// <summary>
        /// Regular is 0, so it is the default for unset values.
        /// </summary>
        Regular,
        Wide
    }
}
