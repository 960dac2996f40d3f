/*
 * Lets property grids show an AttributePath as text, using its description and not the storage
 * form; null shows as an empty string.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Zenranix.Modeler.DomainModels.Paths
{
  public class AttributePathConverter : TypeConverter
  {
    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value,
      Type destinationType)
    {
      if (destinationType == typeof(string))
      {
        if (value == null)
        {
          return "";
        }

        return ((AttributePath) value).GetDescription(); // so we don't want the entity prefix "Customer/"
      }
      return base.ConvertTo(context, culture, value, destinationType);
    }

    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
    {
      // Advertising string conversion makes the grid call ConvertTo above.
      return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
    }
  }

}
