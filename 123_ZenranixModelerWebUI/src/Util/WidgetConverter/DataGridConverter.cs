/*
 * Converts a classic data grid into the Data grid 2 pluggable widget through an ordered list of
 * conversion map items. Each item either maps a source value to a named target property or returns
 * success and failure results that report settings the target cannot represent. GetItemMap builds
 * a helper for the source and target and stores it in a field, and PostConvert later calls that
 * helper, so GetItemMap must run first for the same conversion. Column, filter and button items
 * are added only when target validation succeeds. MoveCustomDesignProperties separately turns the
 * Style and Row size design options into the target's Striped, Borders and Compact settings.
 */
#nullable disable
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.ModelSDK.Client;
using Zenranix.ModelSDK.CustomWidgets;
using Zenranix.Modeler.DomainModels.Refs;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.PageTemplates;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.XPath;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.DataGrids;
using Zenranix.Modeler.WebUI.WidgetPackages;

namespace Zenranix.Modeler.WebUI.Util.WidgetConverter
{
    /// <summary>
    /// Converts DataGrid (Page.Controls) to Data grid 2 / com.zenranix.widget.web.datagrid.Datagrid
    /// </summary>
    [Service]
    public class DataGridConverter : WidgetConverterBase<DataGrid>
    {
        /// <summary>
        /// The package manager goes to the base class, and GetItemMap passes it on again when it
        /// builds the helper.
        /// </summary>
        public DataGridConverter(IWidgetPackageManager widgetPackageManager) : base(widgetPackageManager) { }

        /// <summary>
        /// Shared state between GetItemMap and PostConvert. Each GetItemMap call replaces it, so
        /// PostConvert always works on the helper from the latest call.
        /// </summary>
        private DataGridConverterHelper dataGridConverterHelper;

        /// <summary>
        /// Maps source design item names to target names and is exposed through DesignItemMap. Only
        /// "Hover style" is renamed, to "Hover".
        /// </summary>
        private static readonly Dictionary<string, string> designItemMap = new Dictionary<string, string>
        {
            {"Hover style", "Hover"}
        };

        public override SupportedPlatform Platform => SupportedPlatform.Web;
        public override string MinimumVersion => "2.13.0";
        public override string MinimumGenerationVersion => "2.3.0";

        public override string TargetWidgetName => "Data grid 2";
        public override string ModuleName => "Data Widgets";
        public override string TargetWidgetId => "com.zenranix.widget.web.datagrid.Datagrid";

        public override IList<ConversionMapItem<DataGrid>> GetItemMap(DataGrid sourceGrid, CustomWidget targetGrid)
        {
            // Assigned before the list is built because the lambdas below read this field when
            // they are invoked, not when they are created.
            dataGridConverterHelper = new DataGridConverterHelper(sourceGrid, targetGrid, widgetPackageManager);

            // The items cover general settings and fixed values. The first item reports the
            // helper's target validation even when the list is returned early. SingleAndMaintain
            // selection becomes Single plus a failure, and SimpleMulti becomes Multi. The
            // selection method is set only when selection is not None. Paging always goes to the
            // bottom. Any button trigger other than Single maps to "double".
            var itemMap = new List<ConversionMapItem<DataGrid>>
            {
                new ConversionMapItem<DataGrid>(_ => dataGridConverterHelper.ValidateTarget()),
                new ConversionMapItem<DataGrid>("datasource",
                    w =>
                    {
                        // An XPath source is rebuilt as a custom widget source, carrying over only
                        // container, entity, constraint, variable entity and sort bar; every other
                        // source type is passed through unchanged.
                        if (w.DataSource is GridXPathSource xPathSource)
                        {
                            // A null EntityPath passes a null entity ref into the new source
                            // instead of throwing.
                            return new CustomWidgetXPathSource(xPathSource.Container, xPathSource.EntityPath?.ToRef())
                            {
                                XPathConstraint = xPathSource.XPathConstraint,
                                EntityOfVariable = xPathSource.EntityOfVariable,
                                SortBar = xPathSource.SortBar
                            };
                        }

                        return w.DataSource;
                    },
                    w =>
                    {
                        // Starts with a success so this item yields at least one result when
                        // nothing is wrong. For example, a microflow source with server-side
                        // paging yields [Success, Failure("Server side paging is not supported")].
                        var properties = new List<Result>{Result.Success()};

                        switch (w.DataSource)
                        {
                            // Only XPath sources whose search waits for input are flagged. Other
                            // XPath sources add nothing.
                            case GridXPathSource xPath when xPath.Search.WaitForSearch:
                                properties.Add(Result.Failure("Data Source wait for search is not supported"));
                                break;
                            // Nanoflow and microflow sources share one failure when
                            // ServerSidePaging.IsPresent is true for the grid. Any other source
                            // type falls through without a failure.
                            case NanoflowSource _ when ServerSidePaging.IsPresent(w):
                            case MicroflowSource _ when ServerSidePaging.IsPresent(w):
                                properties.Add(Result.Failure("Server side paging is not supported"));
                                break;
                        }

                        return properties;
                    }),
                new ConversionMapItem<DataGrid>("refreshInterval", correctWidget => correctWidget.RefreshTime),
                new ConversionMapItem<DataGrid>("pageSize", correctWidget => correctWidget.NumberOfRows),
                new ConversionMapItem<DataGrid>("pagingPosition", _ => "bottom"),
                new ConversionMapItem<DataGrid>(w => w.ShowEmptyRows
                    ? Result.Failure("Show empty rows is not supported")
                    : Result.Success()),
                new ConversionMapItem<DataGrid>(w => w.WidthUnit == UnitEnum.Pixels
                    ? Result.Failure("Column size in pixels cannot be converted")
                    : Result.Success()),
                new ConversionMapItem<DataGrid>(w => w.TooltipPage != null
                    ? Result.Failure("Tooltip page is not supported")
                    : Result.Success()),
                new ConversionMapItem<DataGrid>(w => w.ShowPagingBar == ShowPagingBarType.YesWithoutTotalCount
                    ? Result.Failure("Paging bar without total count is not supported")
                    : Result.Success()),
                new ConversionMapItem<DataGrid>("itemSelection",
                    w => w.SelectionMode switch
                    {
                        GridSelectionMode.None => CustomWidgetSelectionType.None,
                        GridSelectionMode.Single => CustomWidgetSelectionType.Single,
                        GridSelectionMode.SingleAndMaintain => CustomWidgetSelectionType.Single,
                        GridSelectionMode.Multi => CustomWidgetSelectionType.Multi,
                        GridSelectionMode.SimpleMulti => CustomWidgetSelectionType.Multi
                    },
                    w => w.SelectionMode != GridSelectionMode.SingleAndMaintain
                        ? new List<Result> {Result.Success()}
                        : new List<Result>{Result.Success(), Result.Failure("Single and maintain selection type is not supported")}),
                new ConversionMapItem<DataGrid>("itemSelectionMethod",
                    _ => "rowClick",
                    Enabled: w => w.SelectionMode != GridSelectionMode.None),
                new ConversionMapItem<DataGrid>(w => w.SelectFirst 
                    ? Result.Failure("Select first is not supported")
                    :Result.Success()),
                new ConversionMapItem<DataGrid>("onClickTrigger",
                    w => w.DefaultButtonTrigger == DataGridButtonTrigger.Single ? "single" : "double"),
            };

            // ValidateTarget is called again here rather than reusing the first item's result.
            // When it fails, the list holds only the general items above, with no column, filter
            // or button items.
            if (!dataGridConverterHelper.ValidateTarget().Successful)
            {
                return itemMap;
            }

            // The order is columns, then data filters, then every button item appended at the end.
            itemMap.Add(dataGridConverterHelper.GetColumnConversionMapItem());
            itemMap.Add(dataGridConverterHelper.GetDataFilterConversionMapItem());
            itemMap.AddRange(dataGridConverterHelper.GetButtonConversionMapItems());

            return itemMap;
        }

        public override IReadOnlyDictionary<string, string> DesignItemMap => designItemMap;

        public override void PostConvert(Widget sourceWidget, CustomWidget newWidget)
        {
            // Does nothing when GetItemMap was never called on this instance, because the helper
            // is still null.
            dataGridConverterHelper?.PostConvert();
        }

        public override IList<string> MoveCustomDesignProperties(DataGrid sourceWidget, CustomWidget newWidget)
        {
            var changedDesignProperties = new List<string>();
            // The theme settings manager is resolved through the service locator on every call
            // rather than injected.
            var themeSettingsManager = ServiceLocator.ObsoleteResolve<IThemeSettingsManager>();
            // Both lists are materialized because they are searched by name several times below.
            var applicableNewDesignProperties = themeSettingsManager.GetApplicableDesignProperties(newWidget).ToArray();
            var applicableSourceDesignProperties = themeSettingsManager.GetApplicableDesignProperties(sourceWidget).ToArray();

            // Handle the 'Style' property
            var styleProperty = applicableSourceDesignProperties.FirstOrDefault(p => p.Name == "Style");
            // If the source theme has no Style property, no style setting is moved.
            if (styleProperty != null)
            {
                var styleDesignPropertyValue = sourceWidget.Appearance.GetDesignPropertyValue(styleProperty);

                // Only option values are handled. An option name other than the three cases below
                // changes nothing.
                if (styleDesignPropertyValue?.Value is OptionDesignPropertyValue optionValue)
                {
                    switch (optionValue.Option)
                    {
                        case "Striped":
                            var stripedToggle = applicableNewDesignProperties.FirstOrDefault(p => p.Name == "Striped");
                            if (stripedToggle != null)
                            {
                                newWidget.Appearance.SetToggleDesignPropertyValue(stripedToggle, true);
                                // The source property name is recorded only when the target has a
                                // matching property, so the result lists source properties that
                                // were actually carried over.
                                changedDesignProperties.Add("Style");
                            }

                            break;
                        case "Bordered":
                            var bordersOption = applicableNewDesignProperties.FirstOrDefault(p => p.Name == "Borders");
                            if (bordersOption != null)
                            {
                                // Bordered sets Borders to "Both", while Lined below sets the same
                                // property to "Horizontal".
                                newWidget.Appearance.SetOptionDesignPropertyValue(bordersOption, "Both");
                                changedDesignProperties.Add("Style");
                            }
                            break;
                        case "Lined":
                            var horizontalBorder = applicableNewDesignProperties.FirstOrDefault(p => p.Name == "Borders");
                            if (horizontalBorder != null)
                            {
                                newWidget.Appearance.SetOptionDesignPropertyValue(horizontalBorder, "Horizontal");
                                changedDesignProperties.Add("Style");
                            }

                            break;
                    }
                }
            }

            // Handle the 'Row Size' property
            var rowSizeProperty = applicableSourceDesignProperties.FirstOrDefault(p => p.Name == "Row size");
            if (rowSizeProperty != null)
            {
                var rowSizeDesignPropertyValue = sourceWidget.Appearance.GetDesignPropertyValue(rowSizeProperty);
                var compactToggle = applicableNewDesignProperties.FirstOrDefault(p => p.Name == "Compact");

                if (compactToggle != null && rowSizeDesignPropertyValue?.Value is OptionDesignPropertyValue rowSizeValue)
                {
                    // Compact is on for every row size except "Large". For example, "Small" gives
                    // true and "Large" gives false. A non-option value leaves Compact untouched.
                    newWidget.Appearance.SetToggleDesignPropertyValue(compactToggle, rowSizeValue.Option != "Large");
                    changedDesignProperties.Add("Row size");
                }
            }

            // Holds at most two names, "Style" and "Row size", and is empty when neither could be
            // moved.
            return changedDesignProperties;
        }
    }
}
