/*
 * App explorer hook for database connection documents: supplies a theme-dependent icon from this
 * assembly's resources and opens each document in an MxWebViewer tab.
 */
using Eto.Drawing;
using Zenranix.DatabaseConnector.Services;
using Zenranix.DatabaseConnector.Services.UI;
using Zenranix.DatabaseConnector.Extension.Utilities;
using Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;
using Zenranix.StudioPro.ExtensionsAPI.UI.Document;
using System.ComponentModel.Composition;
using System.Reflection;

namespace Zenranix.DatabaseConnector.Extension;

[Export(typeof(AppExplorerExtension<>))]
public class MxAppExplorerExtension : AppExplorerExtension<IDatabaseConnection>
{
    private readonly bool _isDarkTheme;

    /// <summary>
    /// Importing the service objects makes MEF build them first, filling their static properties
    /// before isDarkTheme reads ConfigurationService; the theme is fixed from here on.
    /// </summary>
    [ImportingConstructor]
    public MxAppExplorerExtension(StudioProServices aStudioProServices, StudioProUiServices aStudioProUiServices)
    {
        _isDarkTheme = ExtensionState.GetInstance.isDarkTheme();
    }

    public override Image TryGetIcon(IDatabaseConnection document)
    {
        return Bitmap.FromResource(DocumentUtils.GetDatabaseDocumentIcon(_isDarkTheme), Assembly.GetAssembly(typeof(MxAppExplorerExtension)));
    }

    public override DocumentTabViewModelBase EditDocument(IDatabaseConnection document)
    {
        // Published so commands run from the viewer work on the app currently open.
        ExtensionState.GetInstance.Model = CurrentApp;
        var documentViewer = new MxWebViewer(_isDarkTheme, document);
        return documentViewer.WebViewDocumentTab;
    }
}
