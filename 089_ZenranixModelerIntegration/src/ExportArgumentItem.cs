/*
 * Holds one candidate argument for an export microflow call: its data type, how many levels above
 * the current element it comes from, and a checked flag the user can toggle, with Caption as its
 * display text.
 */
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
  using Zenranix.Modeler.Common;
  using Zenranix.Modeler.Utility;

  public class ExportArgumentItem
  {
    private readonly int levelOfParent;
    private readonly DataType type;
    private bool isChecked;

    public ExportArgumentItem(int levelOfParent, DataType type)
    {
      this.levelOfParent = levelOfParent;
      this.type = type;
      this.isChecked = false;
    }

    [UsedImplicitly]
    public int LevelOfParent
    {
      get
      {
        return this.levelOfParent;
      }
    }

    [UsedImplicitly]
    public DataType Type
    {
      get
      {
        return this.type;
      }
    }

    [UsedImplicitly]
    public bool IsChecked
    {
      get
      {
        return this.isChecked;
      }

      set
      {
        this.isChecked = value;
      }
    }

    [UsedImplicitly]
    public string Caption
    {
      get
      {
        // Level 0 shows only "-"; otherwise level 1 reads "<type> (1 level up)" and level 2 reads
        // "<type> (2 levels up)", with the plural s added above one.
        if (this.levelOfParent == 0)
        {
          return "-";
        }
        
        return string.Concat(this.type, " (", this.levelOfParent, " level", this.levelOfParent > 1 ? "s" : "", " up)");
      }
    }
  }
}
