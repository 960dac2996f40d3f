/*
 * Adds an External database connection entry under Services to the add-document menu. The entry
 * opens a connection dialog that creates the document in the chosen folder. The constructor also
 * registers the ExtensionLoaded handler that publishes the web server base URL to ExtensionState.
 */
using Eto.Drawing;
using Zenranix.DatabaseConnector.Extension.ModalDialog;
using Zenranix.DatabaseConnector.Extension.Utilities;
using Zenranix.DatabaseConnector.Services;
using Zenranix.DatabaseConnector.Services.UI;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using Zenranix.StudioPro.ExtensionsAPI.UI.Document;
using Zenranix.StudioPro.ExtensionsAPI.UI.Events;
using System.ComponentModel.Composition;
using System.Reflection;

namespace Zenranix.DatabaseConnector.Extension;

[Export(typeof(AddDocumentMenuExtension))]
public class MxDocumentMenu : AddDocumentMenuExtension
{
    private readonly bool _isDarkTheme;

    [ImportingConstructor]
    public MxDocumentMenu(StudioProServices aStudioProServices, StudioProUiServices aStudioProUiServices)
    {
        _isDarkTheme = ExtensionState.GetInstance.isDarkTheme();
        DocumentUtils.DisableExtensionBasedOnFeatureFlag(this, StudioProServices.ExtensionFeaturesService);
        // Until this handler runs, ExtensionState.WebServerBaseUrl stays null, so web views use
        // the local file page and the web server extension cannot map request paths.
        Subscribe<ExtensionLoaded>(InitWebServerBaseUrl);
    }

    public override IEnumerable<AddDocumentMenuItem> GetItems()
    {
        yield return new AddDocumentMenuItem("External database connection",
                                        Icon.FromResource(DocumentUtils.GetDatabaseDocumentIcon(_isDarkTheme), Assembly.GetAssembly(typeof(MxDocumentMenu))),
                                        "Services")
        {
            TryCreateDocument = TryCreateDocument
        };
    }

    private IDocument? TryCreateDocument(IFolderBase folderBase)
    {
        ExtensionState.GetInstance.Model = CurrentApp;
        var connection = new MxConnectionModelDialog(_isDarkTheme, folderBase, null);
        // The dialog gets the target folder and no existing document; its result, which may be
        // null, is returned as the created document.
        return connection.ShowDialog();
    }

    private void InitWebServerBaseUrl()
    {
        ExtensionState.GetInstance.WebServerBaseUrl = WebServerBaseUrl;
    }
}
