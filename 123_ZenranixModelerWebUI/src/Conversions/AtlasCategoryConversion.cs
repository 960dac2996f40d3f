/*
 * Sorts the template forms of the project's old theme module into categories taken from folder
 * names such as "3. Buttons", where the number becomes the sort weight and the rest becomes the
 * category. Folders without such a prefix keep their full name and get a weight one above the
 * highest numbered folder. Template forms from the module's own document list are then set to
 * "Uncategorized" with a weight after all of those.
 */
using System.Text.RegularExpressions;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Projects;

namespace Zenranix.Modeler.WebUI.Conversions;

public class AtlasCategoryConversion : OneTimeConversionBase
{
    /// <summary>
    /// Group 1 holds the leading digits and group 2 holds the text after the dot. The space after
    /// the dot is optional.
    /// </summary>
    private static readonly Regex FOLDER_NAME_REGEX = new Regex(@"^(\d+)\.\s*(.*)$", RegexOptions.Compiled);
    
    public override string Name => "AtlasCategoryConversion";

    public override void Convert(IProject project)
    {
        // First() throws if the project has no WebUIProjectSettingsPart.
        string? themeModuleName = project.Settings.SettingsParts.OfType<WebUIProjectSettingsPart>().First().OldThemeModuleName;
        IModule? atlasModule = project.GetModules(ModuleTypeFilter.SourceOrProtected, AppStoreModuleFilter.Exclude).FirstOrDefault(m => m.Name == themeModuleName);
        
        if (atlasModule == null) {
            return;
        }

        var tuples = atlasModule.Folders.Select(folder => {
            var match = FOLDER_NAME_REGEX.Match(folder.Name);
            // If the prefix is too large for int, TryParse fails, so the folder is treated as
            // unnumbered.
            return match.Success && int.TryParse(match.Groups[1].Value, out int weight)
                ? (Folder: folder, Weight: weight, Name: match.Groups[2].Value)
                : (Folder: folder, Weight: -1, Name: folder.Name);
        }).ToArray();

        // Weights 1, 4 and -1 give 5 for unnumbered folders and 6 for Uncategorized. With no
        // folders, both are 0.
        int uncategorizedWeight = tuples.Any() ? tuples.Max(tuple => tuple.Weight) + 1 : 0;
        int uncategorizedAtEnd = tuples.Any() ? uncategorizedWeight + 1 : 0;

        foreach ((IConcreteFolder? folder, int weight, string name) in tuples) {
            foreach (TemplateFormBase formBase in folder.GetAllStorageObjects<TemplateFormBase>()) {
                formBase.TemplateCategory = name;
                formBase.TemplateCategoryWeight = weight != -1 ? weight : uncategorizedWeight;
            }
        }
        // This runs after the folder loop, so any form returned here ends up Uncategorized even if
        // the folder loop already set it.
        foreach (TemplateFormBase formBase in atlasModule.GetDocuments(false, false).OfType<TemplateFormBase>()) {
            formBase.TemplateCategory = "Uncategorized";
            formBase.TemplateCategoryWeight = uncategorizedAtEnd;
        }
    }
}
