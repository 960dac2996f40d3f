/*
 * Lets property grids and similar consumers show an EntityPath as text via GetDescription, which
 * uses names rather than full identifiers; other target types go to the base converter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Zenranix.Modeler.DomainModels.Paths
{
	public class EntityPathConverter : TypeConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string))
			{
				// A null path shows as empty text instead of throwing on the cast.
				if (value == null)
					return "";
				return ((EntityPath)value).GetDescription();
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
		}
	}
}
