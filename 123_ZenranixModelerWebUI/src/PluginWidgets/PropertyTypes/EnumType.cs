/*
 * Enum property type listing selectable items, each with a key, a display text and an export
 * value.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.WebUI.PluginWidgets.PropertyTypes
{
  public class EnumType : PropertyType
  {
    public IEnumerable<EnumTypeItem> Items { get; set; }
  }

  public class EnumTypeItem
  {
    public EnumTypeItem(string key, string displayValue, string exportValue)
    {
      Key = key;
      DisplayValue = displayValue;
      ExportValue = exportValue;
    }

    /// <summary>
    /// Uses the key as the export value, so ("red", "Red") exports "red".
    /// </summary>
    public EnumTypeItem(string key, string displayValue) : this(key, displayValue, key) {}

    public string Key { get; }
    public string DisplayValue { get; }
    public string ExportValue { get; }
  }
}
