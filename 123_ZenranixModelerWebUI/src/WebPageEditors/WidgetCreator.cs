/*
 * Builds a page widget from a type key and places it into a container as one undoable step. Create
 * looks up the widget class by its "Pages$..." key, asks the widget type registry for the matching
 * type and creates an instance bound to the container. It then places that instance in one of
 * three ways: as a page's main widget, directly into a vertical flow, or into another container's
 * widget property found by reflection from propertyName. The page path and the property path both
 * use WrapInVerticalFlow, which returns the new widget alone when the slot is empty and otherwise
 * returns a new vertical flow holding both widgets.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.ActionButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.BackButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.CancelButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.NewButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.SaveButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ImageViewers;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ListViews;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutGrids;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.DivContainers;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.ScrollContainers;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.DatePickers;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.DropDowns;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.TextBoxes;
using Zenranix.Modeler.WebUI.Forms.Widgets.Labels;
using Zenranix.Modeler.WebUI.Forms.Widgets.Texts;
using Zenranix.Modeler.WebUI.Forms.Widgets.Titles;
using Zenranix.Modeler.WebUI.Forms.Widgets.VerticalFlows;
using Zenranix.Modeler.WebUI.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.Undo;
using PageType = Zenranix.Modeler.WebUI.Forms.Common.CSharpElementType;

namespace Zenranix.Modeler.WebUI.WebPageEditors
{
    static class WidgetCreator
    {
        /// <summary>
        /// Keys are page type names; an unknown key makes the indexer in Create throw
        /// KeyNotFoundException before anything is created.
        /// </summary>
        static readonly Dictionary<string, Type> widgetTypes = new Dictionary<string, Type>
        {
            { "Pages$ActionButton", typeof (ActionButton) },
            { "Pages$BackButton", typeof (BackButton) },
            { "Pages$CancelButton", typeof (CancelButton) },
            { "Pages$DataView", typeof (DataView) },
            { "Pages$DatePicker", typeof (DatePicker) },
            { "Pages$DynamicImageViewer", typeof (DynamicImageViewer) },
            { "Pages$DivContainer", typeof (DivContainer) },
            { "Pages$DropDown", typeof (DropDown) },
            { "Pages$DynamicText", typeof (DynamicText) },
            { "Pages$Label", typeof (Label) },
            { "Pages$LayoutGrid", typeof (LayoutGrid) },
            { "Pages$ListView", typeof (ListView) },
            { "Pages$NewButton", typeof (NewButton) },
            { "Pages$SaveButton", typeof (SaveButton) },
            { "Pages$ScrollContainer", typeof (ScrollContainer) },
            { "Pages$TextBox", typeof (TextBox) },
            { "Pages$Title", typeof (Title) }
        };

        /// <summary>
        /// Only a vertical flow container uses index as an exact position; on the wrapping paths
        /// the only thing that matters is whether it is zero.
        /// </summary>
        public static Widget Create(IWidgetContainer container, string propertyName, int index, string widgetTypeString)
        {
            var type = WidgetTypeRegistry.Instance.GetWidgetType(new PageType(widgetTypes[widgetTypeString]));
            // The instance is created outside the UndoManager.Do action, which only performs the
            // placement.
            var newWidget = type.CreateInstance(container);
            UndoManager.Do(container, "create new widget", () =>
                {
                    // The page path replaces MainWidget with the result of WrapInVerticalFlow, so
                    // an empty page gets the new widget itself as its main widget.
                    if (container is Page)
                    {
                        var page = (Page) container;
                        page.MainWidget = WrapInVerticalFlow(page.MainWidget, newWidget, index);
                    }
                    else if (container is VerticalFlow)
                    {
                        ((VerticalFlow) container).InsertWidget(index, newWidget, true);
                    }
                    else
                    {
                        // The public property is found by capitalising propertyName; if none
                        // matches, GetProperty returns null and the next line throws
                        // NullReferenceException.
                        var propertyInfo = container.GetType().GetProperty(StringUtil.UpperCaseFirst(propertyName));
                        // An empty index array is passed because the property is not indexed.
                        var widgetValue = (Widget) propertyInfo.GetValue(container, new object[]{});
                        propertyInfo.SetValue(container, WrapInVerticalFlow(widgetValue, newWidget, index), new object[]{});
                    }
                });
            return newWidget;
        }

        private static Widget WrapInVerticalFlow(Widget existingWidget, Widget newWidget, int index)
        {
            if (existingWidget == null)
            {
                return newWidget;
            }
            // The flow takes the existing widget's container, so it can stand in the slot the
            // existing widget held.
            var newVerticalFlow = new VerticalFlow(existingWidget.Container);
            // For example, index 0 gives [new, existing] and index 2 gives [existing, new].
            var toInsertInVerticalFlow = index == 0 ? new[] { newWidget, existingWidget } : new[] { existingWidget, newWidget };
            // The existing widget is re-parented before insertion, so it ends up as a child of the
            // new flow.
            existingWidget.Container = newVerticalFlow;
            // Each widget is inserted at its position in the array.
            toInsertInVerticalFlow.ForEach((widget, position) => newVerticalFlow.InsertWidget(position, widget, true));
            return newVerticalFlow;
        }
    }
}
