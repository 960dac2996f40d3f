/*
 * Adds a "Data Importer" entry, filed under "Services", to the add-document menu with an icon that
 * matches the theme. Choosing the entry runs TryCreateNewDocument, which passes the target folder
 * and the current app to the add-document modal and returns whatever document it yields.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Eto.Drawing;
using Zenranix.DataImporter.Implementations.Services;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using Zenranix.StudioPro.ExtensionsAPI.UI.Document;
using SupportedDocuments = Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter;
using Zenranix.StudioPro.ExtensionsAPI;
using Zenranix.DataImporter.Implementations.Documents;
using Zenranix.DataImporter.Implementations.Services.UI;

namespace Zenranix.DataImporter.Implementations
{
    [Export(typeof(AddDocumentMenuExtension))]
    public class DataImporterDocumentMenu : AddDocumentMenuExtension
    {
        private readonly bool IsDarkTheme;

        /// <summary>
        /// As in the app explorer, importing StudioProServices makes MEF construct it, which sets
        /// the static ConfigurationService used below.
        /// </summary>
        [ImportingConstructor]
        public DataImporterDocumentMenu(StudioProServices studioProServices, StudioProUiServices studioProUiServices)
        {
            IsDarkTheme = StudioProServices.ConfigurationService.Configuration.Theme == ThemeSupport.Dark;
        }

        public override IEnumerable<AddDocumentMenuItem> GetItems()
        {
            // The theme flag is read once in the constructor, so the icon reflects the theme that
            // was active when this extension was built.
            yield return new AddDocumentMenuItem("Data Importer", Bitmap.FromResource(IsDarkTheme ? "Zenranix.DataImporter.Resources.data-importer-icon-dark.png" : "Zenranix.DataImporter.Resources.data-importer-icon-light.png"), "Services")
            {
                TryCreateDocument = TryCreateNewDocument
            };
        }

        private IDocument TryCreateNewDocument(IFolderBase folderBase)
        {
            return CreateDocument.ShowAddDocumentModal(folderBase, CurrentApp);
        }
    }
}
