using System;
using Zenranix.StudioPro.ExtensionsAPI.Services;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;

// The Extensions API's interfaces that the IDE serves (the services of this folder); the container
// registers them, and the .NET extensions' imports of them are answered from it.
[assembly: Zenranix.Modeler.Utility.ImportServiceInterfaces(
    typeof(IAnalyticsService), typeof(IConfigurationService), typeof(IExtensionFeaturesService), typeof(IHttpClientService),
    typeof(ILogService), typeof(IMicroflowExpressionService), typeof(IMicroflowService), typeof(INameValidationService),
    typeof(ISecretManagerService), typeof(IDialogService), typeof(IDockingWindowService), typeof(IFindResultsPaneService),
    typeof(ILocalRunConfigurationsService), typeof(IMessageBoxService), typeof(IMicroflowExpressionEditorService),
    typeof(IRuntimeService), typeof(ISelectorDialogService), typeof(IUserAuthenticationService), typeof(IDocumentViewService),
    typeof(IIntegrationOverviewService), typeof(IAppService), typeof(IDataImporterElementService),
    typeof(IPageGenerationService), typeof(INavigationManagerService), typeof(IBackgroundJobService))]

namespace Zenranix.Modeler.Extensibility.Services
{
    /// <summary>
    /// What the IDE's services for extensions answer for the members that nothing calls, whose
    /// change to the app model the IDE does not make for extensions.
    /// </summary>
    internal static class ExtensionServices
    {
        public static NotSupportedException NoAppModel() =>
            new NotSupportedException("The IDE does not make this change to the app model for extensions.");
    }
}
