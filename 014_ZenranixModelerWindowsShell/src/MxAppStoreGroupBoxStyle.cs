namespace Zenranix.Modeler.WindowsShell
{
    /// <summary>
    /// How an <see cref="MxAppStoreGroupBox"/> lays out its items: one under the other, or as
    /// tiles of the given width side by side.
    /// </summary>
    public enum MxAppStoreGroupBoxStyle
    {
        List,
        Tile
    }
}
