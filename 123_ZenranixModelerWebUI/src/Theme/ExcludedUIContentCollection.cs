/*
 * Decides whether theme content is excluded for a document by looking up the document's module
 * name in a dictionary of per-module exclusion flags. The general IsExcluded switches on the
 * runtime type and routes page templates, layouts and building blocks to their own overloads; any
 * other document type returns false. A module with no dictionary entry counts as not excluded.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.WebUI.Forms.Documents.BuildingBlocks;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Documents.PageTemplates;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using System.Linq;

namespace Zenranix.Modeler.WebUI.Theme;

public sealed class ExcludedUIContentCollection(
    IDictionary<string, ModuleThemeExcludedContent> excludedContents)
{
    private readonly IDictionary<string, ModuleThemeExcludedContent> excludedContents = excludedContents;

    /// <summary>
    /// Starts with an empty dictionary, so IsEmpty is true and every IsExcluded call returns false.
    /// </summary>
    public ExcludedUIContentCollection() : this(new Dictionary<string, ModuleThemeExcludedContent>())
    { }

    public bool IsExcluded(IDocument document)
    {
        return document switch
        {
            PageTemplate pageTemplate => IsExcluded(pageTemplate),
            Layout layout => IsExcluded(layout),
            BuildingBlock bb => IsExcluded(bb),
            _ => false
        };
    }

    public bool IsExcluded(PageTemplate pageTemplate)
    {
        return excludedContents.TryGetValue(pageTemplate.GetModule().Name, out var excludedContent) &&
               excludedContent.PageTemplates;
    }

    public bool IsExcluded(Layout layout)
    {
        return excludedContents.TryGetValue(layout.GetModule().Name, out var excludedContent) &&
               excludedContent.Layouts;
    }

    public bool IsExcluded(BuildingBlock buildingBlock)
    {
        return excludedContents.TryGetValue(buildingBlock.GetModule().Name, out var excludedContent) &&
               excludedContent.BuildingBlocks;
    }

    public IEnumerable<string> GetExcludedModuleNamesFrom(System.Func<ModuleThemeExcludedContent, bool> predicate)
    {
        // LINQ Where is deferred, so the predicate runs against the dictionary only when the
        // result is enumerated.
        return excludedContents.Where(pair => predicate(pair.Value)).Select(pair => pair.Key);
    }

    public bool IsEmpty => !excludedContents.Any();

    public Option<IModule> GetModuleExcludingDesignProperties(IModule module)
    {
        if (module == null)
        {
            return Option.None;
        }

        // Uses the indexer rather than TryGetValue, so a module name with no entry throws
        // KeyNotFoundException.
        var excludedContent = excludedContents[module.Name];

        // Passes the Module stored on the entry, not the argument, together with its
        // DesignProperties flag.
        return Option.When(excludedContent.DesignProperties, excludedContent.Module);
    }
}
