/*
 * Creates page widgets from type-name strings and places them in containers. A string is looked up
 * in a fixed table to get a widget class. The plugin widget registry then builds an instance of
 * that class. Insertion depends on the container. Pages add the widget to their layout call, and
 * vertical flows insert it at a position. Any other container has its named widget property filled
 * directly, or wrapped together with the widget already there in a new vertical flow.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.ActionButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.BackButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.CancelButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.NewButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.SaveButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.SidebarToggleButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ImageViewers;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ListViews;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutGrids;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.DivContainers;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.ScrollContainers;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.DatePickers;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.DropDowns;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.ReferenceSelectors;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.ReferenceSelectors;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.TextAreas;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.TextBoxes;
using Zenranix.Modeler.WebUI.Forms.Widgets.MenuWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.Labels;
using Zenranix.Modeler.WebUI.Forms.Widgets.Texts;
using Zenranix.Modeler.WebUI.Forms.Widgets.Titles;
using Zenranix.Modeler.WebUI.Forms.Widgets.VerticalFlows;

namespace Zenranix.Modeler.WebUI.WebPageEditors
{
    internal static class WidgetHelpers
    {
        /// <summary>
        /// Keys are qualified type names such as "Pages$TextBox". Only the twenty-two widget kinds
        /// listed here can be created.
        /// </summary>
        private static readonly Dictionary<string, Type> widgetTypes = new Dictionary<string, Type>
        {
            { "Pages$ActionButton", typeof(ActionButton) },
            { "Pages$BackButton", typeof(BackButton) },
            { "Pages$CancelButton", typeof(CancelButton) },
            { "Pages$DataView", typeof(DataView) },
            { "Pages$DatePicker", typeof(DatePicker) },
            { "Pages$DynamicImageViewer", typeof(DynamicImageViewer) },
            { "Pages$DivContainer", typeof(DivContainer) },
            { "Pages$DropDown", typeof(DropDown) },
            { "Pages$DynamicText", typeof(DynamicText) },
            { "Pages$Label", typeof(Label) },
            { "Pages$LayoutGrid", typeof(LayoutGrid) },
            { "Pages$ListView", typeof(ListView) },
            { "Pages$NewButton", typeof(NewButton) },
            { "Pages$SaveButton", typeof(SaveButton) },
            { "Pages$ScrollContainer", typeof(ScrollContainer) },
            { "Pages$TextBox", typeof(TextBox) },
            { "Pages$TextArea", typeof(TextArea) },
            { "Pages$Title", typeof(Title) },
            { "Pages$NavigationTree", typeof(NavigationTree) },
            { "Pages$MenuBar", typeof(MenuBar) },
            { "Pages$ReferenceSelector", typeof(ReferenceSelector) },
            { "Pages$SidebarToggleButton", typeof(SidebarToggleButton) }
        };

        public static Widget CreateWidget(IWidgetContainer container, string widgetTypeString)
        {
            // A string missing from the table makes the dictionary indexer throw
            // KeyNotFoundException before the registry is asked.
            return PluginBase<WidgetTypeRegistry>.Instance.GetWidgetType(new CSharpElementType(widgetTypes[widgetTypeString])).CreateInstance(container);
        }

        public static void InsertWidget(IWidgetContainer container, string propertyName, int index, Widget widget)
        {
            // For a page, the widget becomes an argument of its layout call under propertyName,
            // and index is not used.
            if (container is Page)
            {
                ((Page) container).LayoutCall.AddArgument(propertyName, widget, true);
            }
            else if (container is VerticalFlow)
            {
                ((VerticalFlow) container).InsertWidget(index, widget, true);
            }
            else
            {
                // The property is found by reflection after the first letter is upper-cased, so
                // "widget" looks up "Widget". GetProperty returns null when no such property
                // exists, and the next line then throws.
                var prop = container.GetType().GetProperty(propertyName.UpperCaseFirst());
                var existingWidget = (Widget) prop.GetValue(container, new object[] { });
                prop.SetValue(container, WrapInVerticalFlow(existingWidget, widget, index), new object[] { }); ;
            }   
        }

        private static Widget WrapInVerticalFlow(Widget existingWidget, Widget newWidget, int index)
        {
            // An empty slot simply takes the new widget, and index has no effect.
            if (existingWidget == null)
            {
                return newWidget;
            }
            // The new flow is created in the existing widget's container, so it can take that
            // widget's place in the property.
            var newVerticalFlow = new VerticalFlow(existingWidget.Container);
            // Index 0 puts the new widget first. Any other index, for example 3, puts it after the
            // existing one, since the flow holds only these two.
            Widget[] widgetsInOrder = index == 0 ? new[] { newWidget, existingWidget } : new[] { existingWidget, newWidget };
            // The existing widget is moved into the new flow before both are inserted in order at
            // positions 0 and 1.
            existingWidget.Container = newVerticalFlow;
            widgetsInOrder.ForEach((widget, position) => newVerticalFlow.InsertWidget(position, widget, true));
            return newVerticalFlow;
        }
    }
}
