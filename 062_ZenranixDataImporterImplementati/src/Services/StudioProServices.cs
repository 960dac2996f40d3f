/*
 * Collects the Studio Pro services this extension uses and exposes them as static properties, so
 * any code can reach them without holding an instance. MEF creates the exported class and passes
 * each service to the importing constructor, which stores it. Until that constructor has run,
 * every property is null. That is why other extension classes import StudioProServices in their
 * own constructors, and why MxException checks LogService for null before logging.
 */
using System.ComponentModel.Composition;
using SupportedDocuments = Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter;

namespace Zenranix.DataImporter.Implementations.Services
{
    [Export(typeof(StudioProServices))]
    public class StudioProServices
    {
        /// <summary>
        /// The setters are private, so only the constructor assigns these. If MEF constructs the
        /// class more than once, the latest instance's services replace the earlier ones.
        /// </summary>
        internal static StudioPro.ExtensionsAPI.Services.ILogService LogService { get; private set; }
        internal static StudioPro.ExtensionsAPI.Services.IMicroflowService MicroflowService { get; private set; }
        internal static StudioPro.ExtensionsAPI.Services.IMicroflowExpressionService MicroflowExpressionService { get; private set; }
        internal static StudioPro.ExtensionsAPI.Services.IAnalyticsService AnalyticsService { get; private set; }
        internal static StudioPro.ExtensionsAPI.Services.IConfigurationService ConfigurationService { get; private set; }
        internal static StudioPro.ExtensionsAPI.Services.IExtensionFeaturesService ExtensionFeaturesService { get; private set; }
        internal static StudioPro.ExtensionsAPI.Services.IExtensionFileService ExtensionFileService { get; private set; }
        internal static StudioPro.ExtensionsAPI.Services.INameValidationService NameValidationService { get; private set; }
        internal static StudioPro.ExtensionsAPI.Services.IDataImporterElementService DataImporterElementService { get; private set; }

        /// <summary>
        /// MEF calls this constructor through reflection despite its protected internal access.
        /// Each argument is stored in the static property of the same service type.
        /// </summary>
        [ImportingConstructor]
        protected internal StudioProServices(
            StudioPro.ExtensionsAPI.Services.ILogService logService,
            StudioPro.ExtensionsAPI.Services.IMicroflowService microflowService,
            StudioPro.ExtensionsAPI.Services.IMicroflowExpressionService microflowExpressionService,
            StudioPro.ExtensionsAPI.Services.IAnalyticsService analyticsService,
            StudioPro.ExtensionsAPI.Services.IConfigurationService configurationService,
            StudioPro.ExtensionsAPI.Services.IExtensionFeaturesService extensionFeaturesService,
            StudioPro.ExtensionsAPI.Services.IExtensionFileService extensionFileService,
            StudioPro.ExtensionsAPI.Services.INameValidationService nameValidationService,
            StudioPro.ExtensionsAPI.Services.IDataImporterElementService dataImporterElementService)
        {
            LogService = logService;
            MicroflowService = microflowService;
            MicroflowExpressionService = microflowExpressionService;
            AnalyticsService = analyticsService;
            ConfigurationService = configurationService;
            ExtensionFeaturesService = extensionFeaturesService;
            ExtensionFileService = extensionFileService;
            NameValidationService = nameValidationService;
            DataImporterElementService = dataImporterElementService;
        }
    }
}
