/*
 * MEF-exported holder that copies the injected Studio Pro services into static properties. Static
 * code across the extension, such as ExtensionState.isDarkTheme or the logging in MxWebViewer, can
 * then reach them without a reference. The properties stay null until MEF constructs this class.
 * That happens when a part imports StudioProServices, as the menu, explorer and web server
 * extensions do through their constructors.
 */
using Zenranix.StudioPro.ExtensionsAPI.Services;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;
using System.ComponentModel.Composition;

namespace Zenranix.DatabaseConnector.Services;

[Export(typeof(StudioProServices))]
public class StudioProServices
{
    internal static ILogService LogService { get; private set; }
    internal static IMicroflowService MicroflowService { get; private set; }
    internal static IMicroflowExpressionService MicroflowExpressionService { get; private set; }
    internal static IAnalyticsService AnalyticsService { get; private set; }
    internal static IConfigurationService ConfigurationService { get; private set; }
    internal static IExtensionFeaturesService ExtensionFeaturesService { get; private set; }
    internal static IFindResultsPaneService FindResultsPaneService { get; private set; }
    internal static ISecretManagerService SecretManagerService { get; private set; }
    internal static IExtensionFileService ExtensionFileService { get; private set; }

    /// <summary>
    /// Each construction overwrites all nine statics with the instances passed in; the protected
    /// internal constructor limits direct creation to MEF, this assembly and subclasses.
    /// </summary>
    [ImportingConstructor]
    protected internal StudioProServices(
        ILogService logService,
        IMicroflowService microflowService,
        IMicroflowExpressionService microflowExpressionService,
        IAnalyticsService analyticsService,
        IConfigurationService configurationService,
        IExtensionFeaturesService extensionFeaturesService,
        IFindResultsPaneService findResultsPaneService,
        ISecretManagerService secretManagerService,
        IExtensionFileService extensionFileService)
    {
        LogService = logService;
        MicroflowService = microflowService;
        MicroflowExpressionService = microflowExpressionService;
        AnalyticsService = analyticsService;
        ConfigurationService = configurationService;
        ExtensionFeaturesService = extensionFeaturesService;
        FindResultsPaneService = findResultsPaneService;
        SecretManagerService = secretManagerService;
        ExtensionFileService = extensionFileService;
    }
}
