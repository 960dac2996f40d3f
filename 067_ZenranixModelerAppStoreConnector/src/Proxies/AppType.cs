/*
 * Lists the kinds of app and package known to the connector, with Unknown first.
 */
namespace Zenranix.Modeler.AppStoreConnector.Proxies
{
    public enum AppType
    {
        /// <summary>
        /// First member, so it has the value 0 and is the default of an unset AppType.
        /// </summary>
        Unknown,
        Module,
        Project,
        Widget,
        Theme,
        AppService,
        AppServiceFromConsumer,
        /// <summary>
        /// The kinds of package the importers handle (HandlerInfo.Type, IAppStoreTypeHandler.HandledType).
        /// </summary>
        App,
        AppProxy,
        ModulePackage,
        MarketplaceModule,
        Snippet,
        Solution,
        StarterApp,
        TemplateProject,
        UI,
        Unsupported,
        Connector,
        SalesforceConnector
    }
}
