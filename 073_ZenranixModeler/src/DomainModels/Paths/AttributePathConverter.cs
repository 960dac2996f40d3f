/*
 * Type converter that renders an AttributePath as its readable description when the target is
 * string, with null shown as an empty string. Any other target falls back to the base converter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Zenranix.Modeler.DomainModels.Paths
{
	public class AttributePathConverter : TypeConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string))
			{
				return value == null ? "" : ((AttributePath)value).GetDescription();
			}
			else
			{
				return base.ConvertTo(context, culture, value, destinationType);
			}
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
		}
	}
}
