/*
 * Builds a select page for an entity. GenerateSelectPage asks OldCreatePage for the page, where a
 * radio group lets the selector widget type be picked, then sets titles, builds the main widget
 * and only then adds the page to the folder. CreateSelectWidget branches on the chosen type: grids
 * get a database source, search fields and a select button in place of new, edit and delete; a
 * list view gets a database source, with save and cancel buttons placed in layout placeholders or,
 * without an accept placeholder, a save button after the list.
 */
using System;
using System.Diagnostics.Contracts;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.TextBoxes;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.CancelButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.SaveButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.DeleteButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.EditButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.NewButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.SelectButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SortBars;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.DataGrids;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.TemplateGrids;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ListViews;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.FormCalls;
using Zenranix.Modeler.WebUI.Forms.Widgets.VerticalFlows;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.PageGeneration
{
  public static class OldSelectPageGenerator
  {
    /// <summary>
    /// Returns null when no page is created; attribute is used only by the list view option, and
    /// when null the list view gets generated entity content instead of a sorted, searchable text
    /// box.
    /// </summary>
    public static Page GenerateSelectPage(IFolder container, IEntity entity, [CanBeNull] IAttr attribute,
      GridSelectionMode selectionMode)
    {
      entity.ArgumentNotNull("entity");
      Type selectorWidgetType;
      Page selectPage;
      CreateSelectPage(container, entity, out selectPage, out selectorWidgetType);
      if (selectPage == null) return null;

      var godfFormTitle = entity.Name.DeCamelCase().TitleCase();
      selectPage.TitleText.SetEnglishAndDefault("Select " + godfFormTitle);
      selectPage.TitleText.Set("nl_NL", godfFormTitle + " Selecteren");
      selectPage.MainWidget = CreateSelectWidget(selectorWidgetType, selectPage, entity, attribute, selectionMode);
      PageGeneratorUtil.FixElementNames(selectPage);
      container.AddDocument(selectPage, true);
      return selectPage;
    }

    [ContractVerification(false)]
    private static void CreateSelectPage(IFolder container, IEntity entity, out Page selectPage, out Type selectorWidgetType)
    {
      // The radio group's Get and Set lambdas read and write this captured local, so after
      // OldCreatePage returns it holds whatever the Set callback last stored, or the first allowed
      // widget type if Set was never called.
      Type selectedSelectorWidgetType = SelectPageChecker.AllowedWidgetTypes[0];
      Page selectPageOption = PageDocumentType.Instance.OldCreatePage(container, entity.Name + "_Select", grp =>
        grp.AddGroupBox("Select page options")
          .AddRadioButtons("Selector widget", SelectPageChecker.AllowedWidgetTypes, Description.Type)
          .Get(() => selectedSelectorWidgetType)
          .Set(v => selectedSelectorWidgetType = v))
        .ValueOrDefault;
      selectPage = selectPageOption;
      selectorWidgetType = selectedSelectorWidgetType;
    }

    private static Widget CreateSelectWidget(Type selectorWidgetType, Page page, IEntity entity, IAttr attribute,
      GridSelectionMode selectionMode)
    {
      if (selectorWidgetType == typeof(DataGrid))
      {
        return FillPageUsingGrid(
          entity,
          new DataGrid(page),
          selectionMode,
          dg => GridGenerator.GenerateGridColumns(dg, entity));
      }

      if (selectorWidgetType == typeof(TemplateGrid))
      {
        return FillPageUsingGrid(
          entity,
          new TemplateGrid(page), 
          selectionMode, 
          tg => GridGenerator.GenerateTemplateGridContents(tg, entity));
      }

      if (selectorWidgetType == typeof(ListView))
      {
        return FillPageUsingListView(page, entity, attribute);
      }

      // Reached for any type other than DataGrid, TemplateGrid or ListView, so
      // SelectPageChecker.AllowedWidgetTypes must offer no other type.
      throw new InvalidOperationException();
    }

    /// <summary>
    /// Shared by both grid kinds; fillBody supplies the type-specific content, columns for a data
    /// grid or template contents for a template grid.
    /// </summary>
    private static TGrid FillPageUsingGrid<TGrid>(IEntity entity, TGrid grid, GridSelectionMode selectionMode, Action<TGrid> fillBody) 
      where TGrid : Grid
    {
      var dataSource = new GridDatabaseSource(grid, new RootEntityPath(entity));
      grid.DataSource = dataSource;
      GridGenerator.GenerateGridSearchFields(dataSource, entity);
      grid.SelectionMode = selectionMode;
      fillBody(grid);
      // The control bar may hold new, edit and delete buttons; removing them leaves a grid that
      // only selects, and the added select button is made the default button.
      grid.ControlBar.RemoveButtonsOfType(typeof(GridNewButton));
      grid.ControlBar.RemoveButtonsOfType(typeof(GridEditButton));
      grid.ControlBar.RemoveButtonsOfType(typeof(GridDeleteButton));
      SelectButton selectButton = grid.ControlBar.AddSelectButton();
      selectButton.IsDefaultButton = true;
      return grid;
    }

    private static Widget FillPageUsingListView(Page page, IEntity entity, IAttr selectorAttribute)
    {
      ListView listView = CreateListView(page, entity, selectorAttribute);
      // If the layout has an accept placeholder, the save button is already placed there and the
      // list view is used alone; otherwise it is wrapped in a vertical flow with a save button
      // added after it. The cancel button is placed whenever its placeholder exists, in both
      // cases.
      if (AddSaveAndCancelButtons(page)) return listView;

      var flow = new VerticalFlow(page);
      flow.AddWidget(listView);
      flow.AddWidget(new SaveButton(flow), true);
      return flow;
    }

    private static ListView CreateListView(Page page, IEntity entity, IAttr selectorAttribute)
    {
      var listView = new ListView(page);
      var dataSource = new ListViewDatabaseSource(listView, new RootEntityPath(entity));
      listView.DataSource = dataSource;
      // With an attribute, the list is sorted ascending on it, searched on it, and each item shows
      // it in a text box.
      if (selectorAttribute != null)
      {
        dataSource.SortBar.AddSortItem(new GridSortItem(
          dataSource.SortBar,
          new AttributePath(selectorAttribute),
          SortDirection.Ascending));
        dataSource.SetSearchAttributes(new[] { selectorAttribute.Identifier });
        listView.Widget = new TextBox(listView) { AttributePath = new AttributePath(selectorAttribute) };
      }
      else
      {
        ListViewGenerator.GenerateContentOf(listView, entity);
      }
      return listView;
    }

    /// <summary>
    /// Adds a save button and a cancel button to a page when it has corresponding placeholders.
    /// </summary>
    /// <param name="page">The page to add the buttons to</param>
    /// <returns>true if a save button is added, false otherwise</returns>
    private static bool AddSaveAndCancelButtons(Page page)
    {
      // Both placeholder ids are resolved against the page's layout; an id that resolves to null
      // is skipped.
      ILayout layout = page.LayoutCall.Form;
      bool hasSaveButton = false;

      Placeholder acceptButtonPlaceholder = layout.AcceptButtonPlaceholderId.ApplyResolve(layout);
      if (acceptButtonPlaceholder != null)
      {
        page.SetWidget(acceptButtonPlaceholder.Name, new SaveButton(page));
        hasSaveButton = true;
      }

      Placeholder cancelButtonPlaceholder = layout.CancelButtonPlaceholderId.ApplyResolve(layout);
      if (cancelButtonPlaceholder != null)
      {
        page.SetWidget(cancelButtonPlaceholder.Name, new CancelButton(page));
      }
      // Only the save button decides the result, since without it the caller adds its own save
      // button.
      return hasSaveButton;
    }
  }
}
