/*
 * Supplies the App Explorer icon and the editor for data importer template documents. TryGetIcon
 * picks a dark or light embedded PNG using a theme flag captured once at construction.
 * EditDocument first records the current app and the document's module in the shared
 * ExtensionState. It then opens a TemplateDocumentWebView in Excel, CSV or blank mode, depending
 * on the document's contents.
 */
using System.ComponentModel.Composition;
using Eto.Drawing;
using System.Reflection;
using Zenranix.DataImporter.Implementations.Services;
using Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter;
using Zenranix.StudioPro.ExtensionsAPI.UI.Document;
using Zenranix.StudioPro.ExtensionsAPI;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using Zenranix.DataImporter.Implementations.Utils;
using Zenranix.DataImporter.Implementations.Enums;
using Zenranix.DataImporter.Implementations.Services.UI;

namespace Zenranix.DataImporter.Implementations
{
    [Export(typeof(AppExplorerExtension<>))]
    public class DataImporterAppExplorer : AppExplorerExtension<ITemplate>
    {
        private readonly bool IsDarkTheme;

        /// <summary>
        /// Taking StudioProServices as an import makes MEF construct it before this constructor
        /// runs, and that construction fills the static ConfigurationService read on the next line.
        /// </summary>
        [ImportingConstructor]
        public DataImporterAppExplorer(StudioProServices studioProServices, StudioProUiServices studioProUiServices)
        {
            IsDarkTheme = StudioProServices.ConfigurationService.Configuration.Theme == ThemeSupport.Dark;
        }

        public override Image TryGetIcon(ITemplate document)
        {
            return Bitmap.FromResource(IsDarkTheme ? "Zenranix.DataImporter.Resources.data-importer-icon-dark.png" : "Zenranix.DataImporter.Resources.data-importer-icon-light.png", Assembly.GetAssembly(typeof(DataImporterAppExplorer)));
        }

        public override DocumentTabViewModelBase EditDocument(ITemplate document)
        {
            // The shared ExtensionState is pointed at this app and module before the editor opens; the
            // helpers that build names and look up documents read it from here.
            ExtensionState.GetInstance.Model = CurrentApp;
            ExtensionState.GetInstance.Module = ModelUtils.FindModuleForDocument(document.Container);
            if (document.Contents == null)
            {
                return new TemplateDocumentWebView(document, FileTypeSupported.BLANK);
            }

            if (document.Contents is IExcelTemplateContents spreadSheet)
            {
                // An Excel template with zero sheets skips this branch and falls through to the
                // blank editor at the end. Contents of any other type also end up there.
                if (spreadSheet.GetSheets().Count > 0)
                {
                    return new TemplateDocumentWebView(document, FileTypeSupported.EXCEL);
                }
            }
            else if (document.Contents is ICSVTemplateContents)
            {
                return new TemplateDocumentWebView(document, FileTypeSupported.CSV);
            }

            return new TemplateDocumentWebView(document, FileTypeSupported.BLANK);
        }
    }
}
