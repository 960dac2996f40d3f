using System;
using System.ComponentModel;
using System.Globalization;

namespace Zenranix.Modeler.DomainModels.Paths
{
    /// <summary>
    /// Lets TypeDescriptor-based consumers, such as property grids, show an entity path as text.
    /// Conversion from string is left to the base TypeConverter.
    /// </summary>
    public class EntityPathConverter : TypeConverter
    {
        #region Overrides of TypeConverter

        /// <summary>
        ///     Converts the given value object to the specified type, using the specified context and culture information.
        /// </summary>
        /// <returns>
        ///     An <see cref="T:System.Object" /> that represents the converted value.
        /// </returns>
        /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext" /> that provides a format context. </param>
        /// <param name="culture">A <see cref="T:System.Globalization.CultureInfo" />. If null is passed, the current culture is assumed. </param>
        /// <param name="value">The <see cref="T:System.Object" /> to convert. </param>
        /// <param name="destinationType">The <see cref="T:System.Type" /> to convert the <paramref name="value" /> parameter to. </param>
        /// <exception cref="T:System.NotSupportedException">The conversion cannot be performed. </exception>
        /// <exception cref="T:System.ArgumentNullException">
        ///     The <paramref name="destinationType" /> parameter is null.
        /// </exception>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value,
            Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                // A missing path shows as an empty string instead of failing the cast below.
                if (value == null)
                {
                    return "";
                }

                // Shows the name-based description rather than ToString(), which writes the
                // identifiers themselves.
                return ((EntityPath) value).GetDescription();
            }

            // Other target types go to the base, which throws NotSupportedException when it cannot
            // convert.
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        ///     Returns whether this converter can convert an object to the given type, using the specified context.
        /// </summary>
        /// <returns>
        ///     true if this converter can perform the conversion; otherwise, false.
        /// </returns>
        /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext" /> object that provides a format context. </param>
        /// <param name="destinationType">A <see cref="T:System.Type" /> that represents the type you want to convert to. </param>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Must agree with ConvertTo, so callers that ask first are offered string conversion.
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        #endregion
    }
}
