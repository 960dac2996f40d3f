/*
 * Lets the component model show an MxStyle as text: converting to string returns its
 * MxStyleAsString, and other target types go to the base TypeConverter.
 */
using System;
using System.ComponentModel;

namespace Zenranix.Modeler.DocumentTemplates.Documents.Styling
{
    public class MxStyleTypeConverter : TypeConverter
    {

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if(destinationType == typeof (string))
                return true;
            return base.CanConvertTo(context, destinationType);
        }
    
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // Casts value to MxStyle only when string is the target.
            return destinationType == typeof (string) ? ((MxStyle)value).MxStyleAsString : base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
