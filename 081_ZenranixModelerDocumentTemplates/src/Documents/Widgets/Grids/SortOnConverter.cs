/*
 * Shows a collection as its items joined by ", ", so items A and B show as "A, B". A value that
 * isn't enumerable shows as empty text, whatever the destination type.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace Zenranix.Modeler.DocumentTemplates.Documents.Widgets.Grids
{
    public class SortOnConverter : TypeConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value,
            Type destinationType)
        {
            var items = value as System.Collections.IEnumerable;
            return items == null ? "" : string.Join(", ", items.Cast<object>());
        }
    }
}
