using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.XPath;
using Wintellect.PowerCollections;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources
{
    /// <summary>
    /// Represents the available button types relative to the data sources.
    /// </summary>
    public static class AvailableButtonTypes
    {
        /// <summary>
        /// The button types.
        /// </summary>
        private static readonly MultiDictionary<Type, ItemType> buttonTypes = new MultiDictionary<Type, ItemType>(false);

        /// <summary>
        /// Initializes static members of the <see cref="AvailableButtonTypes" /> class.
        /// </summary>
        static AvailableButtonTypes()
        {
            var microflowSourceType = typeof(MicroflowSource);
            var associationSourceType = typeof(AssociationSource);
            var referenceSetSourceType = typeof(ReferenceSetSource);
            var xpathSourceType = typeof(GridXPathSource);
            var allDataSourceTypes =
                new List<Type>
                {
                    microflowSourceType,
                    associationSourceType,
                    referenceSetSourceType,
                    xpathSourceType
                };
            // A type can be listed for the same button more than once. Duplicates are ignored,
            // because the dictionary is built with duplicate values turned off.
            RegisterButton(ControlBarButtons.SearchBarToggleButton, new[] { xpathSourceType, referenceSetSourceType });
            // Add and Remove are allowed only for reference-set sources, since they change the set
            // itself.
            RegisterButton(ControlBarButtons.Add, new[] { referenceSetSourceType });
            RegisterButton(ControlBarButtons.Remove, new[] { referenceSetSourceType });
            // NewButton and the other shared buttons below are registered for all four grid source
            // types.
            RegisterButton(ControlBarButtons.NewButton, allDataSourceTypes);
            RegisterButton(ControlBarButtons.ActionButton, allDataSourceTypes);
            RegisterButton(ControlBarButtons.SelectAll, allDataSourceTypes);
            RegisterButton(ControlBarButtons.DeselectAll, allDataSourceTypes);
            RegisterButton(ControlBarButtons.ExportToCSVButton, allDataSourceTypes);
            RegisterButton(ControlBarButtons.ExportToExcelButton, allDataSourceTypes);
            // Select is offered only for XPath sources.
            RegisterButton(ControlBarButtons.Select, new[] { xpathSourceType });
        }

        /// <summary>
        /// Registers a button more than once by collapsing multiple entries to one button with multiple sources.
        /// </summary>
        /// <param name="itemType">Type of the item.</param>
        /// <param name="types">The types of datasources this button supports.</param>
        private static void RegisterButton(ItemType itemType, IEnumerable<Type> types)
        {
            types.ForEach(type => buttonTypes.Add(type, itemType));
        }

        /// <summary>
        /// Gets all button types that are being used, without duplicates.
        /// </summary>
        /// <returns>a list of button types</returns>
        public static IEnumerable<ItemType> GetAllButtonTypes()
        {
            // A button registered for several source types shows up once for each type, so
            // Distinct reduces the result to one entry per button.
            return buttonTypes.Values.Distinct();
        }

        /// <summary>
        /// Gets the allowed button types for the specified data source type.
        /// </summary>
        public static IEnumerable<ItemType> GetAllowedButtonTypesFor<T>()
            where T : IGridSource
        {
            // Lookup is by exact type, so a subclass gets nothing from its base type's entries. A
            // type with no registration gets an empty result.
            return buttonTypes[typeof(T)];
        }

        /// <summary>
        /// Gets the allowed button types for the specified data source.
        /// </summary>
        /// <param name="source">The data source.</param>
        public static IEnumerable<ItemType> GetAllowedButtonTypesFor(IGridSource source)
        {
            // This uses the runtime type, not the declared type, so it matches the same entries as
            // the generic overload does for that concrete class.
            return buttonTypes[(source.GetType())];
        }
    }
}
