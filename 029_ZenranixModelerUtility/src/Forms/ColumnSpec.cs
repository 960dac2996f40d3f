/*
 * Describes one layout column by its index and fixed-width flag, computing the width on demand
 * through its DynamicWidth for a given properties control.
 */
using System.Windows.Forms;

namespace Zenranix.Modeler.Utility.Forms
{
  public class ColumnSpec : GroupBase
  {
    private readonly DynamicWidth width;

    internal int Index { get; private set; }

    internal bool FixedWidth { get; private set; }

    public Panel CachedControl { get; set; }

    internal ColumnSpec(int index, DynamicWidth width, bool fixedWidth)
    {
      this.Index = index;
      this.width = width;
      this.FixedWidth = fixedWidth;
    }

    internal int GetWidth(IPropertiesControl propertiesControl)
    {
      return this.width.GetWidth(propertiesControl);
    }

    /// <summary>
    /// Only the index is compared, so columns at the same index are equivalent whatever their
    /// widths.
    /// </summary>
    internal bool IsEquivalentTo(ColumnSpec that)
    {
      return this.Index == that.Index;
    }
  }
}
