/*
 * Integer property type whose DefaultValue attributes take effect only through the reader's
 * Populate setting, giving 1 and int.MaxValue.
 */
using System.ComponentModel;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.PluginWidgets.PropertyTypes
{
  [UsedImplicitly]
  public class NumericType : PropertyType
  {
    [DefaultValue(1)]
    public int Minimum { get; set; }

    [DefaultValue(int.MaxValue)]
    public int Maximum { get; set; }
  }
}
