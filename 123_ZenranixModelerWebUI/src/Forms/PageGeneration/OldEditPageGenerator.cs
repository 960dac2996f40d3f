/*
 * Creates a new page for editing one entity: the page is named after the entity plus a postfix,
 * titled in English and Dutch, and its main widget is a data view on the entity filled by
 * DataViewGenerator. The page is added to the folder only after it has been filled.
 */
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;

namespace Zenranix.Modeler.WebUI.Forms.PageGeneration
{
  internal static class OldEditPageGenerator
  {
    public static Page GenerateNewEditPage(IFolder container, IEntity entity, bool addButtons = true,
      string namePostfix = "_NewEdit")
    {
      container.ArgumentNotNull("container");
      entity.ArgumentNotNull("entity");
      Page page = PageDocumentType.Instance.OldCreatePage(container, entity.Name + namePostfix).ValueOrDefault;
      // If OldCreatePage yields no page, nothing is filled or added and null is returned.
      if (page == null) return null;
      FillNewEditPage(page, entity, addButtons);
      container.AddDocument(page, true);
      return page;
    }

    private static void FillNewEditPage(Page page, IEntity entity, bool addButtons)
    {
      var formTitle = StringUtil.TitleCase(StringUtil.DeCamelCase(entity.Name));
      page.TitleText.SetEnglishAndDefault("Edit " + formTitle);
      page.TitleText.Set("nl_NL", formTitle + " Bewerken");

      var dataView = new DataView(page);
      dataView.DataSource = new DataViewSource(dataView, new RootEntityPath(entity));
      DataViewGenerator.GenerateContentOf(dataView, entity);
      // Passing addButtons as false leaves the data view without a generated control bar.
      if (addButtons)
        DataViewGenerator.GenerateControlBar(dataView);
      page.MainWidget = dataView;
      PageGeneratorUtil.FixElementNames(page);
    }
  }
}
