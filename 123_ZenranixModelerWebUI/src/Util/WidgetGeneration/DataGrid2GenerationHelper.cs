/*
 * Fills a data grid custom widget with generated content. It reads the grid's "columns" object
 * list and "filtersPlaceholder" widget slot, then adds attribute columns, filter widgets, a create
 * button and an edit/delete action column. The constructors resolve both values and the active
 * language code once, and GetMissingKeys/IsValid report whether they exist and whether the column
 * object type has the expected properties. Column objects are built through CreateColumnObject and
 * wrapped in ColumnObject. They appear in the grid only once their Column is added to
 * columns.Objects. Button icons are looked up by name in a custom icon collection called "Atlas".
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.DomainModels.Refs;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.PageTemplates;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets.Types;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.ActionButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.Texts;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Icons;
using Zenranix.Modeler.WebUI.WidgetPackages;

namespace Zenranix.Modeler.WebUI.Util.WidgetGeneration
{
    public class DataGrid2GenerationHelper
    {
        /// <summary>
        /// Icon names looked up in the "Atlas" collection by TrySetButtonStyle; the delete icon id
        /// also selects the extra left spacing there.
        /// </summary>
        private const string ATLAS_ADD_ICON_ID = "add";
        private const string ATLAS_EDIT_ICON_ID = "pencil";
        private const string ATLAS_DELETE_ICON_ID = "trash-can";

        /// <summary>
        /// Owner of every generated text and template, and the widget whose properties are resolved
        /// below.
        /// </summary>
        public readonly CustomWidget grid;
        private readonly string languageCode;
        /// <summary>
        /// Value of the grid's "columns" property, or null when the grid has none; its Objects list
        /// holds the grid's columns.
        /// </summary>
        private readonly WidgetValue columns;
        /// <summary>
        /// Value of the "filtersPlaceholder" property, or null; receives the "New" button and
        /// parents action buttons created without an inline column.
        /// </summary>
        private readonly WidgetValue widgetPlaceHolder;
        private readonly IWidgetPackageManager widgetPackageManager;

        public DataGrid2GenerationHelper(WidgetValue widgetValue, IWidgetPackageManager widgetPackageManager)
        {
            // Resolves the widget that contains the given value; from here on this matches the
            // other constructor.
            grid = widgetValue.GetContainingWidget();
            columns = grid.Object.ResolveProperty("columns")?.Value;
            languageCode = grid.GetProject().Settings.LanguageSettings.ActiveLanguage.Code;
            widgetPlaceHolder = grid.Object.ResolveProperty("filtersPlaceholder")?.Value;
            this.widgetPackageManager = widgetPackageManager;
        }

        public DataGrid2GenerationHelper(CustomWidget grid, IWidgetPackageManager widgetPackageManager)
        {
            this.grid = grid;
            columns = grid.Object.ResolveProperty("columns")?.Value;
            languageCode = grid.GetProject().Settings.LanguageSettings.ActiveLanguage.Code;
            widgetPlaceHolder = grid.Object.ResolveProperty("filtersPlaceholder")?.Value;
            this.widgetPackageManager = widgetPackageManager;
        }

        public bool IsValid()
        {
            // True only when both property values were found and the column object type has all
            // nine expected properties.
            return GetMissingKeys().Count.Equals(0);
        }

        /// <summary>
        /// Names what generation needs but the grid lacks, in a fixed order. Example: with no
        /// "columns" value the result is "columns" followed by all nine property keys, because the
        /// column type cannot be inspected. A missing placeholder is reported as
        /// "widgetPlaceHolder", the field name, not the property key "filtersPlaceholder".
        /// </summary>
        public List<string> GetMissingKeys()
        {
            List<string> missingKeys = new List<string>();
            string[] expectedColumnObjectProperties = {"content", "showContentAs", "attribute", "hidable", "header","filter", "sortable", "alignment", "dynamicText"};

            if (widgetPlaceHolder == null)
            {
                missingKeys.Add(nameof(widgetPlaceHolder));
            }

            if (columns == null)
            {
                missingKeys.Add(nameof(columns));
                missingKeys.AddRange(expectedColumnObjectProperties);
                return missingKeys;
            }

            var columnObjectPropertyTypes = columns.Type.ObjectType.PropertyTypes.Select(t => t.Key).ToSet();
            // Any expected key absent from the column object type's property keys is reported,
            // keeping the array's order.
            missingKeys.AddRange(expectedColumnObjectProperties.Except(columnObjectPropertyTypes));
            return missingKeys;
        }

        /// <summary>
        /// Removes all columns and all placeholder widgets; neither value is null-checked, so both
        /// must be present (see IsValid).
        /// </summary>
        public void Clear()
        {
            columns.Objects.Clear();
            widgetPlaceHolder.Widgets.Clear();
        }

        /// <summary>
        /// Adds one column bound to attr, with a de-camel-cased header, right alignment for numeric
        /// types, and a filter widget when the attribute is filterable and a filter widget type is
        /// found. The column is appended last, after its values are filled.
        /// </summary>
        public void GenerateAttributeColumn(IAttr attr)
        {
            var attrPath = new AttributePath(attr);
            var columnObject = CreateColumn(attrPath);
            columnObject.header.TextTemplate = GenerateCaptionTemplate(attr.Name.DeCamelCase());

            if (attr.Type is NumericAttributeTypeBase)
            {
                columnObject.alignment.PrimitiveValue = "right";
            }

            if (attr.Capabilities.IsFilterable.Successful)
            {
                // The filter widget is instantiated into the column's filter value and then added
                // to its Widgets; null means the package manager has no such widget type, and the
                // column gets no filter.
                var filterWidget = GenerateColumnFilter(attr.Type, columnObject.filter);
                if (filterWidget != null)
                {
                    columnObject.filter.Widgets.Add(filterWidget);
                }
            }
            columns.Objects.Add(columnObject.Column);
        }

        /// <summary>
        /// Builds a column bound to attrPath without adding it to columns, so the caller must add
        /// Column. When formattingInfo gives a non-empty client config for the resolved attribute's
        /// type, the column shows dynamic text formatted by it. Otherwise the default display is
        /// kept.
        /// </summary>
        public ColumnObject CreateColumn(AttributePath attrPath, FormattingInfo formattingInfo = null)
        {
            var columnObject = CreateColumnObject();
            var attr = attrPath?.Resolve(grid);
            if (formattingInfo != null && attr != null && formattingInfo.ToClientConfig(attr.Type, languageCode).Count != 0)
            {
                columnObject.showContentAs.PrimitiveValue = "dynamicText";
                // The template is only the placeholder {1}, filled by the single parameter added
                // next.
                columnObject.dynamicText.TextTemplate = GenerateCaptionTemplate("{1}");
                var param = columnObject.dynamicText.TextTemplate.AddParameter();
                param.AttributePath = attrPath;
                param.FormattingInfo = formattingInfo.MakeCopy(columnObject.dynamicText);
            }
            columnObject.attribute.AttributePath = attrPath;

            return columnObject;
        }

        public ActionButton CreateActionButton(string caption, ColumnObject inlineColumnObject)
        {
            // An inline column's content parents the button; otherwise the filters placeholder
            // does. In neither case is the button added to a Widgets list here.
            if( inlineColumnObject != null){
                return new ActionButton(inlineColumnObject.content, languageCode, caption);
            }
            return new ActionButton(widgetPlaceHolder, languageCode, caption);
        }

        /// <summary>
        /// Keeps a column's header in step with its attribute, but only while the header still
        /// equals the old attribute's name, or when there was no old value. Example: switching from
        /// "price" to "cost" changes a "price" header to "cost", but a "Unit price" header stays.
        /// The name is used as is, without DeCamelCase.
        /// </summary>
        public void SetAttributeColumnCaption(WidgetValue newValue, AttributePath oldValue)
        {
            var headerWidgetValue = GetParentColumnObject(widgetValue: newValue)?.header;
            // The changed value is not inside a column object of this grid.
            if (headerWidgetValue == null) return;

            var oldCapTemplateMatches = oldValue == null ||
                                        headerWidgetValue.TextTemplate.TemplateEquals(new Text(grid, languageCode, oldValue.AttributeId.Name));
            if (oldCapTemplateMatches)
            {
                // Clearing the attribute sets the header to empty text.
                headerWidgetValue.TextTemplate.SetTemplate(new Text(grid, languageCode, newValue.AttributePath?.AttributeId.Name ?? string.Empty));
            }
        }

        /// <summary>
        /// Column for custom content such as action buttons: empty header, not sortable, not
        /// hidable, auto-fit width. It is not added to columns.
        /// </summary>
        public ColumnObject CreateCustomColumnObject(AttributePath attributePath)
        {
            var columnObject = CreateColumnObject();
            columnObject.attribute.AttributePath = attributePath;
            columnObject.header.TextTemplate = GenerateCaptionTemplate("");
            columnObject.showContentAs.PrimitiveValue = "customContent";
            columnObject.sortable.PrimitiveValue = "false";
            columnObject.hidable.PrimitiveValue = "no";
            columnObject.columnWidth.PrimitiveValue = "autoFit";
            return columnObject;
        }

        /// <summary>
        /// Adds a "New" button to the placeholder when the entity can be created. Adds a single
        /// action column, bound to attr, holding Edit and/or Delete links. editPageId, when given,
        /// is the page for both the create and the edit action.
        /// </summary>
        public void GenerateButtons(IAttr attr, IEntity dataSourceEntity, PageIdentifier editPageId = null)
        {
            if (dataSourceEntity.Capabilities.CanCreate.Successful)
            {
                var newButton = new ActionButton(widgetPlaceHolder, languageCode, "New " + dataSourceEntity.Name.DeCamelCase());
                var createObjectAction = new CreateObjectClientAction(newButton);
                createObjectAction.EntityRef = new DirectEntityRef(createObjectAction, dataSourceEntity.Identifier);
                if (editPageId != null)
                {
                    createObjectAction.PageSettings.PageId = editPageId;
                }
                newButton.Action = createObjectAction;
                TrySetButtonStyle(button: newButton, iconId: ATLAS_ADD_ICON_ID, languageCode: languageCode );
                widgetPlaceHolder.Widgets.Add(newButton);
            }

            // The action column is created only when at least one of the two buttons will go into
            // it, so no empty column is added.
            if (dataSourceEntity.Capabilities.CanEdit || dataSourceEntity.Capabilities.CanBeDeleted.Successful)
            {
                var columnObject = CreateCustomColumnObject(new AttributePath(attr));

                if (dataSourceEntity.Capabilities.CanEdit)
                {
                    var editButton = new ActionButton(columnObject.content, languageCode, "Edit") { RenderType = RenderType.Link };
                    var openPageAction = new OpenPageClientAction(editButton);
                    editButton.Action = openPageAction;
                    if (editPageId != null)
                    {
                        openPageAction.PageSettings.PageId = editPageId;
                    }
                    TrySetButtonStyle(button: editButton, iconId: ATLAS_EDIT_ICON_ID, languageCode: languageCode , isInlineButton: true);
                    columnObject.content.Widgets.Add(editButton);
                }

                if (dataSourceEntity.Capabilities.CanBeDeleted.Successful)
                {
                    var deleteButton = new ActionButton(columnObject.content, languageCode, "Delete");
                    // ClosePage is false so deleting a row leaves the page open.
                    var deleteAction = new DeleteClientAction(deleteButton) { ClosePage = false };

                    deleteButton.Action = deleteAction;
                    deleteButton.RenderType = RenderType.Link;
                    TrySetButtonStyle(button: deleteButton, iconId: ATLAS_DELETE_ICON_ID, languageCode: languageCode, isInlineButton: true);
                    columnObject.content.Widgets.Add(deleteButton);
                }

                columns.Objects.Add(columnObject.Column);
            }
        }

        /// <summary>
        /// Without the "Atlas" collection or the named icon, the button keeps its caption and
        /// default style. Otherwise it gets the icon and primary style. Inline buttons then lose
        /// their caption in the given language and get "Large" size. The delete button also gets
        /// "Outer small" left spacing. Each design property is set only if the button offers it.
        /// </summary>
        private static void TrySetButtonStyle(Button button, string iconId, string languageCode, bool isInlineButton = false)
        {
            var atlas = button.GetProject().GetAllCustomIconCollections().FirstOrDefault(ip => ip.Identifier.Name == "Atlas");
            var icon = atlas?.Icons.FirstOrDefault(g => g.Identifier.Name == iconId);
            if (icon == null)
                return;

            button.Icon = new IconCollectionIcon(button, icon.Identifier);
            button.ButtonStyle = ButtonStyle.Primary;

            if (isInlineButton)
            {
                button.Caption.TemplateText.Set(languageCode, "");

                if (iconId == ATLAS_DELETE_ICON_ID)
                {
                    var nativeAppearanceEntry = button.Appearance.GetApplicableDesignProperties().FirstOrDefault(p => p.Name == "Spacing left");
                    if (nativeAppearanceEntry != null)
                    {
                        button.Appearance.SetOptionDesignPropertyValue(nativeAppearanceEntry, "Outer small");
                    }
                }
                
                var nativeAppearanceEntry1 = button.Appearance.GetApplicableDesignProperties().FirstOrDefault(p => p.Name == "Size");
                if (nativeAppearanceEntry1 != null)
                {
                    button.Appearance.SetOptionDesignPropertyValue(nativeAppearanceEntry1, "Large");
                }
            }
        }

        /// <summary>
        /// Template owned by the grid whose text in the active language is caption.
        /// </summary>
        public ClientTemplate GenerateCaptionTemplate(string caption)
        {
            return new ClientTemplate(grid).WithTemplate(new Text(grid, languageCode, caption));
        }

        public CustomWidget GenerateColumnFilter(IAttributeType type, WidgetValue container, string enforcedWidgetType = null)
        {
            // A non-empty enforcedWidgetType overrides the type chosen from the attribute type;
            // null or empty falls back to FilterWidgetTypes.
            var widgetTypeKey = !string.IsNullOrEmpty(enforcedWidgetType)
                ? enforcedWidgetType
                : FilterWidgetTypes.GetWidgetType(type);
            var widgetType = widgetPackageManager.FindWidgetType(widgetTypeKey);
            // Null when no widget type with that key is known; callers must handle it.
            return widgetType == null ? null : WidgetInstantiator.InstantiateWidget(container, widgetType);
        }

        public ColumnObject CreateColumnObject()
        {
            // New object of the column object type with columns as parent; it is not yet in
            // columns.Objects.
            var columnObject = WidgetInstantiator.InstantiateObject(columns, columns.Type.ObjectType);
            return new ColumnObject(columnObject);
        }

        [CanBeNull]
        private ColumnObject GetParentColumnObject(WidgetValue widgetValue)
        {
            // Null unless the value sits directly in an object of this grid's column object type.
            if (widgetValue.ContainingObject.Type != columns.Type.ObjectType) return null;

            return new ColumnObject(widgetValue.ContainingObject);
        }
    }
}
