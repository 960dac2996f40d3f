using System.Collections.Generic;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.WebUI.Util.WidgetGeneration
{
    /// <summary>
    /// The filter widgets of the data grid 2 (ids named as the drop-down filter's), and which one
    /// filters an attribute of a given type.
    /// </summary>
    public static class FilterWidgetTypes
    {
        public const string TextFilter = "com.zenranix.widget.web.datagridtextfilter.DatagridTextFilter";
        public const string NumberFilter = "com.zenranix.widget.web.datagridnumberfilter.DatagridNumberFilter";
        public const string DateFilter = "com.zenranix.widget.web.datagriddatefilter.DatagridDateFilter";
        public const string DropDownFilter = "com.zenranix.widget.web.datagriddropdownfilter.DatagridDropdownFilter";

        public static readonly IReadOnlyCollection<string> AllFilterWidgetTypes = new[] { TextFilter, NumberFilter, DateFilter, DropDownFilter };

        /// <summary>
        /// The filter widget for an attribute of the type: text for strings, number for the
        /// numeric types, date for dates, drop-down for enumerations and booleans; null for any
        /// other type (or none), which gets no filter.
        /// </summary>
        public static string GetWidgetType(IAttributeType type)
        {
            switch (type)
            {
                case StringAttributeType _:
                    return TextFilter;
                case NumericAttributeTypeBase _:
                    return NumberFilter;
                case DateTimeAttributeType _:
                    return DateFilter;
                case EnumerationAttributeType _:
                case BooleanAttributeType _:
                    return DropDownFilter;
                default:
                    return null;
            }
        }
    }
}
