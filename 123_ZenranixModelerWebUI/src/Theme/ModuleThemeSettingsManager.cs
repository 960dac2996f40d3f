using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Atlas;

namespace Zenranix.Modeler.WebUI.Theme;

/// <summary>
/// Reads the theme settings of the app's modules, "themesource\&lt;module&gt;\settings.json": which
/// content of other modules (layouts, page templates, building blocks, styling, design properties) a
/// module leaves out of the theme, and whether it asks for layered CSS or for keeping the widgets'
/// CSS. Modules are read in export order; when several modules exclude content of one module, the
/// exclusions are merged and the first of them is named as the excluding module. A missing file
/// excludes nothing; a file that can't be read is reported in the Result and skipped.
/// </summary>
[Service]
public class ModuleThemeSettingsManager : IModuleThemeSettingsManager
{
    private static readonly JsonSerializerSettings jsonSerializerSettings = new JsonSerializerSettings() { MissingMemberHandling = MissingMemberHandling.Ignore };

    private readonly IFileSystem fileSystem;
    private ExcludedUIContentCollection excludedUIContents = new ExcludedUIContentCollection();

    public ModuleThemeSettingsManager(IFileSystem fileSystem)
    {
        this.fileSystem = fileSystem;
    }

    public bool UseLayeredCss { get; private set; }

    public bool PreserveWidgetCss { get; private set; }

    public Result Reload(IProject project)
    {
        var excludedContents = new Dictionary<string, ModuleThemeExcludedContent>(StringComparer.OrdinalIgnoreCase);
        var errors = new List<string>();
        bool useLayeredCss = false, preserveWidgetCss = false;

        foreach (var module in project is null ? Array.Empty<IModule>() : AtlasDeploymentUtils.GetOrderedModulesForExport(project))
        {
            var filePath = Path.Combine(AtlasLocations.GetModuleThemeSourceDirectory(project.ProjectDir, module.Name), AtlasLocations.SETTINGS_FILE);
            if (!fileSystem.FileExists(filePath))
                continue;

            ModuleThemeSettingsJson settings;
            try
            {
                settings = JsonConvert.DeserializeObject<ModuleThemeSettingsJson>(fileSystem.ReadAllText(filePath), jsonSerializerSettings);
            }
            catch (Exception e)
            {
                errors.Add($"- {e.Message} (in {filePath.ToRelativePath(project.ProjectDir)})");
                continue;
            }

            if (settings is null)
                continue;

            useLayeredCss |= settings.UseLayeredCss;
            preserveWidgetCss |= settings.PreserveWidgetCss;

            foreach (var pair in settings.ExcludedContent ?? new Dictionary<string, ExcludedContentJson>())
            {
                var json = pair.Value ?? new ExcludedContentJson();
                var excludedContent = new ModuleThemeExcludedContent(json.Layouts, json.PageTemplates, json.BuildingBlocks, json.Styling, json.DesignProperties) { Module = module };
                excludedContents[pair.Key] = excludedContents.TryGetValue(pair.Key, out var earlier) ? earlier.Merge(excludedContent) : excludedContent;
            }
        }

        excludedUIContents = new ExcludedUIContentCollection(excludedContents);
        UseLayeredCss = useLayeredCss;
        PreserveWidgetCss = preserveWidgetCss;

        return errors.Any()
            ? Result.Failure(Localizations.NotI18n(string.Join(Environment.NewLine, errors)))
            : Result.Success();
    }

    public ExcludedUIContentCollection GetExcludedUIContents() => excludedUIContents;

    /// <summary>
    /// Drops the loaded exclusions until the next Reload; the CSS flags keep the last Reload's state.
    /// </summary>
    public void ClearCache()
    {
        excludedUIContents = new ExcludedUIContentCollection();
    }

    /// <summary>
    /// A module's settings.json; ExcludedContent is keyed by the name of the module whose content is
    /// left out.
    /// </summary>
    [UsedImplicitly]
    private class ModuleThemeSettingsJson
    {
        public bool UseLayeredCss { get; set; }

        public bool PreserveWidgetCss { get; set; }

        [CanBeNull]
        public Dictionary<string, ExcludedContentJson> ExcludedContent { get; set; }
    }

    [UsedImplicitly]
    private class ExcludedContentJson
    {
        public bool Layouts { get; set; }

        public bool PageTemplates { get; set; }

        public bool BuildingBlocks { get; set; }

        public bool Styling { get; set; }

        public bool DesignProperties { get; set; }
    }
}
