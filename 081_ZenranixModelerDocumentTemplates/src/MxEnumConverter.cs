/*
 * Converts enum values to and from their captions as given by EnumUtil. It accepts strings, and
 * only strings, as the other side in either direction.
 */
using System;
using System.ComponentModel;
using System.Globalization;

using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DocumentTemplates
{
	[Obsolete]
	public class MxEnumConverter : EnumConverter
	{
		private readonly Type enumType;

		public MxEnumConverter(Type enumType) : base(enumType) { this.enumType = enumType; }

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
		{
			return destType == typeof(string);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
		{
			// The culture and destination type are not used, so the caption comes out the same
			// whatever they are.
			var enumValue = (Enum) value;

			return EnumUtil.GetCaption(enumValue);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
		{
			return srcType == typeof (string);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value == null)
				throw new NotSupportedException();

			// Compares captions in GetValues order and returns the first exact, case-sensitive
			// match. If two values share a caption, the one with the lower underlying value wins.
			foreach (object enumValue in Enum.GetValues(enumType))
			{
				string text = EnumUtil.GetCaption((Enum)enumValue);
				if ((string) value == text)
				{
					return enumValue;
				}
			}

			// Text that matches no caption raises FormatException, naming the enum type.
			throw new FormatException($"{value} is not a valid value for {enumType.Name}");
		}
	}
}
