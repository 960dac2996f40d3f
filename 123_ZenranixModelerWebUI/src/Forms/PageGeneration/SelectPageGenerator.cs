/*
 * Generates and saves a page for picking objects of one entity. The creator builds the page from
 * the select page template and calls DecoratePage on it before saving. DecoratePage sets the
 * title, then fills the first list widget the template holds. A data grid or template grid gets an
 * XPath source, search fields, a body, a sort on the selector attribute when one is given, a
 * trimmed control bar and a default Select button; a list view gets its source and either a single
 * text box or generated content.
 */
using System;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Documents.PageTemplates;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.XPath;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.ActionButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.NewButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.SelectButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SortBars;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.DataGrids;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.TemplateGrids;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ListViews;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.TextBoxes;
using Zenranix.ModelSDK.Client;

namespace Zenranix.Modeler.WebUI.Forms.PageGeneration;

public static class SelectPageGenerator
{
    /// <summary>
    /// The page is named after the entity plus "_Select", so entity "Customer" gives
    /// "Customer_Select", and only the select page template type is offered; the Option from
    /// CreateAndSavePage is returned unchanged.
    /// </summary>
    public static Option<Page> GenerateSelectPage(IFolder container, [NotNull] IEntity entity, [CanBeNull] IAttr? attribute, GridSelectionMode selectionMode, bool useXPathSource, SupportedPlatform targetPlatform, string languageCode)
    {
        // The creator is resolved from the service locator on every call, not held in a field.
        var pageCreator = ServiceLocator.ObsoleteResolve<IPageCreator>();

        var result = pageCreator.CreateAndSavePage
        (
            container,
            targetPlatform,
            new[] { typeof(SelectPageTemplateType) },
            entity.Name + "_Select",
            page => DecoratePage(page, entity, attribute, selectionMode, useXPathSource, languageCode),
            true
        );

        return result;
    }

    /// <summary>
    /// The select page of a reference selector: a web page, its texts in the project's default
    /// language; null when no page was made.
    /// </summary>
    public static Page GenerateSelectPage(IFolder container, [NotNull] IEntity entity, [CanBeNull] IAttr? attribute, GridSelectionMode selectionMode)
    {
        // Texts go into the project's default language, taken from the settings of the project
        // that owns the folder.
        var languageCode = container.GetProject().Settings.LanguageSettings.DefaultLanguageCode;
        var page = GenerateSelectPage(container, entity, attribute, selectionMode, true, SupportedPlatform.Web, languageCode);
        // Turns the Option into a plain reference, null when it has no value.
        return page.HasValue ? page.Value : null;
    }

    /// <summary>
    /// Element names are fixed last, so the pass also covers the widgets and buttons added in the
    /// step before it.
    /// </summary>
    public static void DecoratePage(Page page, IEntity entity, IAttr? attribute, GridSelectionMode selectionMode, bool useXPathSource, string languageCode)
    {
        UpdatePageTitle(page, entity, languageCode);
        UpdateSelectWidget(page, entity, attribute, selectionMode, useXPathSource, languageCode);
        PageGeneratorUtil.FixElementNames(page);
    }

    private static void UpdatePageTitle(Page newPage, IEntity entity, string languageCode)
    {
        // The entity name is run through DeCamelCase, then TitleCase, and the result follows
        // "Select " in the title for the given language.
        string entityName = entity.Name.DeCamelCase().TitleCase();
        newPage.TitleText.Set(languageCode, "Select " + entityName);
    }

    private static void UpdateSelectWidget(Page page, IEntity entity, [CanBeNull] IAttr attribute, GridSelectionMode selectionMode, bool useXPathSource, string languageCode)
    {
        // Only the first list widget on the page is filled; when the template holds none, the
        // result is null and the switch leaves the page as created.
        var selectWidget = page.GetAllStorageObjects<IListWidget>().FirstOrDefault();

        switch (selectWidget)
        {
            case DataGrid dg:
                {
                    // The grid cases share FillGrid and differ only in the body callback: a data
                    // grid gets generated columns.
                    FillGrid(dg, entity, attribute, selectionMode, grid => GridGenerator.GenerateGridColumns(grid, entity, languageCode), languageCode);

                    break;
                }
            case TemplateGrid tg:
                {
                    // A template grid gets generated template contents in place of columns.
                    FillGrid(tg, entity, attribute, selectionMode, grid => GridGenerator.GenerateTemplateGridContents(grid, entity, languageCode), languageCode);

                    break;
                }
            case ListView lv:
                {
                    FillListView(lv, entity, attribute, languageCode);

                    break;
                }
            // Any other widget type, or null, leaves the page untouched.
            default: return;
        }
    }

    private static void FillGrid<TGrid>(TGrid grid, IEntity entity, IAttr? selectorAttribute, GridSelectionMode selectionMode, Action<TGrid> fillBody, string languageCode) where TGrid : Grid
    {
        // A new XPath source rooted at the entity replaces whatever source the template gave the
        // grid.
        var rootPath = new RootEntityPath(entity);
        var source = new GridXPathSource(grid, rootPath);

        grid.DataSource = source;
        grid.SelectionMode = selectionMode;

        // Search fields are built on the new source before the body callback runs.
        GridGenerator.GenerateGridSearchFields(source, entity, languageCode);
        fillBody(grid);

        if (selectorAttribute != null)
        {
            // The sort bar is cleared first, so the selector attribute is the only sort key and
            // rows come out in ascending order of it.
            source.SortBar.Clear();
            source.SortBar.AddSortItem(new GridSortItem(source.SortBar, new AttributePath(selectorAttribute), SortDirection.Ascending));
        }

        // New buttons and action buttons that delete or open a page are removed; all other control
        // bar items are kept.
        grid.ControlBar.RemoveAll(b => b is GridNewButton || (b is GridActionButton e && (e.Action is DeleteClientAction || e.Action is OpenPageClientAction)));
        grid.ControlBar.EnsureSearchButton(languageCode);

        // The Select button is added to the bar and then made the default button.
        var selectButton = new SelectButton(null, languageCode);
        grid.ControlBar.AddItem(selectButton);
        selectButton.IsDefaultButton = true;
    }

    private static void FillListView(ListView listView, IEntity entity, IAttr? selectorAttribute, string languageCode)
    {
        var rootPath = new RootEntityPath(entity);
        var source = new ListViewXPathSource(listView, rootPath);

        listView.DataSource = source;

        if (selectorAttribute != null)
        {
            // With a selector attribute, the list view sorts ascending on it and searches on its
            // identifier.
            source.SortBar.AddSortItem(new GridSortItem(source.SortBar, new AttributePath(selectorAttribute), SortDirection.Ascending));
            source.Search.AddSearchPath(new AttributePath(selectorAttribute.Identifier));

            // A text box bound to the selector attribute becomes the list view's only child
            // widget, replacing what the template put there.
            var textBox = new TextBox(listView) { AttributePath = new AttributePath(selectorAttribute) };
            ElementUtil.SetOnlyChild(listView, listView.Widgets, textBox);
        }
        else
        {
            // Without a selector attribute, the list view's content is generated from the entity.
            ListViewGenerator.GenerateContentOf(listView, entity, languageCode);
        }
    }
}
