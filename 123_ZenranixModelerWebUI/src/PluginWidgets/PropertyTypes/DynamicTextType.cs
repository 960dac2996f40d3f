/*
 * Dynamic text property type named "dynamicText"; the constructor sets an empty DefaultValue, so a
 * config without one still yields a non-null dictionary.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.PluginWidgets.PropertyTypes
{
  public class DynamicTextType : PropertyType
  {
    public DynamicTextType()
    {
      DefaultValue = new Dictionary<string, string>();
    }

    public Dictionary<string, string> DefaultValue { get; set; }
  }
}
