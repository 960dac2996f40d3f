/*
 * Converts an Identifier to its short Name rather than its dotted FullName, and null to an empty
 * string; every other target type is left to the base converter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Zenranix.Modeler.Common
{
	public class IdentifierConverter : TypeConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if(destinationType == typeof(string))
			{
			    return value == null ? "" : ((Identifier)value).Name;
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
		}
	}
}
