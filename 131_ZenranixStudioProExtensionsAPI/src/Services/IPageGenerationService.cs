/*
 * Declares generating overview pages in a module for the given entities, optionally with an index
 * snippet, and returns the pages.
 */
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.Model.Pages;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;

namespace Zenranix.StudioPro.ExtensionsAPI.Services;

public interface IPageGenerationService
{
    IEnumerable<IPage> GenerateOverviewPages(IModule module, IEnumerable<IEntity> entities, bool generateIndexSnippet = false);
}
