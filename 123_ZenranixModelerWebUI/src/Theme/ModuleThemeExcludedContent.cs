/*
 * Holds one module's five theme exclusion flags and the module they belong to. Merge combines two
 * flag sets with OR, so a content kind stays excluded if either side excludes it.
 */
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.WebUI.Theme;

public sealed class ModuleThemeExcludedContent(bool layouts,
                                               bool pageTemplates,
                                               bool buildingBlocks,
                                               bool styling,
                                               bool designProperties)
{
    public bool Layouts { get; } = layouts;

    public bool PageTemplates { get; } = pageTemplates;

    public bool BuildingBlocks { get; } = buildingBlocks;

    public bool Styling { get; } = styling;

    public bool DesignProperties { get; } = designProperties;

    /// <summary>
    /// The constructor leaves this unset, so it stays null until a caller assigns it.
    /// </summary>
    public IModule Module { get; set; }

    /// <summary>
    /// Builds a new instance and changes neither input. For example, Layouts true merged with
    /// Layouts false gives true. Module is copied from this instance, and the argument's Module is
    /// dropped.
    /// </summary>
    public ModuleThemeExcludedContent Merge(ModuleThemeExcludedContent excludedContent)
    {
        return new ModuleThemeExcludedContent(
            Layouts || excludedContent.Layouts,
            PageTemplates || excludedContent.PageTemplates,
            BuildingBlocks || excludedContent.BuildingBlocks,
            Styling || excludedContent.Styling,
            DesignProperties || excludedContent.DesignProperties)
        {
            Module = Module
        };
    }
}
