using System;

namespace Zenranix.Modeler.Projects;

/// <summary>
/// These are flags, and Both is the union of the two single values.
/// </summary>
[Flags]
public enum AppStoreModuleFilter
{
    FromAppStore = 1,
    NotFromAppStore = 2,
    Both = FromAppStore | NotFromAppStore,
    // the names other callers give these filters
    All = Both,
    Exclude = NotFromAppStore,
    ExcludeAppStoreModules = NotFromAppStore,
    IncludeRequiredFromAppStore = Both,
}
