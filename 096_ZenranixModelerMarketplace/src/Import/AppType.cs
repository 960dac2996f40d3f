/*
 * Kinds of marketplace content; AppStoreImporterUI imports only Module, Project and Widget.
 */
namespace Zenranix.Modeler.Marketplace.Import;

public enum AppType
{
    Unknown = 0,
    Module = 1,
    Project = 2,
    Widget = 3,
    Theme = 4,
    AppService = 5,
    AppServiceFromConsumer = 6
}
