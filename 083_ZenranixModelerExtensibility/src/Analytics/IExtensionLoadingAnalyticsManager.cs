/*
 * Declares analytics reporting for extension loads, with separate calls for add-on module
 * extensions and development extensions. The add-on call also receives the protected modules.
 * Every call carries the loaded extensions, their extension type and the trigger that started the
 * load.
 */
using Zenranix.Modeler.Extensibility.AddOnModules;
using Zenranix.Modeler.Extensibility.Loading;
using Zenranix.Modeler.ProtectedModules;
using System.Collections.Generic;

namespace Zenranix.Modeler.Extensibility.Analytics;

public interface IExtensionLoadingAnalyticsManager
{
    void SendEventsForAddOnExtensions(IReadOnlyList<IProtectedModule> modules, IReadOnlyList<ExtensionLoadInfo> loadedExtensions, ExtensionType extensionType, Zenranix.Modeler.Extensibility.AddOnModules.LoadTrigger loadTrigger);
    void SendEventsForDevExtensions(IReadOnlyList<ExtensionLoadInfo> loadedExtensions, ExtensionType extensionType, Zenranix.Modeler.Extensibility.AddOnModules.LoadTrigger loadTrigger);
}

internal enum LoadedExtensionMode
{
    Development,
    AddOnModule
}

internal enum Source
{
    Marketplace,
    Local
}
