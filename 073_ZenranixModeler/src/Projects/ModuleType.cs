namespace Zenranix.Modeler.Projects;

public enum ModuleType
{
    Source,
    System,
    Protected,
}

public enum ModuleExportLevel
{
    Source,
    Protected,
    // the levels the explorer's module node (076) and the distribution service ask for
    Internal,
    Hidden
}

public enum ExportLevel
{
    Hidden,
    [System.ComponentModel.Description("Usable")]
    API
}

public enum ProtectedModuleType
{
    AddOn,
    Solution
}

/// <summary>
/// Each value is a distinct bit, so filters combine; All covers all three.
/// </summary>
[System.Flags]
public enum ModuleTypeFilter
{
    System = 1,
    Source = 2,
    Protected = 4,
    SourceOrProtected = Source | Protected,
    All = System | Source | Protected,
    // the name the security overview gives: every module but the system module
    ExcludeApplicationModule = SourceOrProtected,
}
