namespace Zenranix.Modeler.Utility.Grids
{
    /// <summary>
    /// How the WinForms grid marks the cells that cannot be edited (read through
    /// IGridConfig.UseGrayBackColorForReadOnlyCells): not at all, always with a gray background,
    /// or gray only where the grid also has editable columns.
    /// </summary>
    public enum ReadOnlyCellMarkMode
    {
        None,
        Gray,
        ReadWrite
    }
}
