/*
 * Wraps an analysis problem for display. Its locations are copied into a list at construction, and
 * its element, document and module columns are taken from the first location only.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View
{
  internal class StaticCodeAnalysisProblemViewModel
  {
    internal StaticCodeAnalysisProblemViewModel(StaticCodeAnalysisProblem problem)
    {
      OriginalProblem = problem;
      Locations = problem.Locations.ToList();
    }

    internal StaticCodeAnalysisProblem OriginalProblem { get; }

    internal IList<ILocation> Locations { get; }

    internal string ElementText => GetLocationText(loc => loc.GetElementText());

    internal string DocumentText => GetLocationText(loc => loc.GetDocumentText());

    internal string ModuleText => GetLocationText(loc => loc.GetModuleText());

    internal string Code => OriginalProblem.Code;

    /// <summary>
    /// An absent docs URL becomes an empty string, which is what makes HasDocumentation return
    /// false.
    /// </summary>
    internal string DocsUrl => OriginalProblem.AssistDocsUrl.HasValue ? OriginalProblem.AssistDocsUrl.Value : "";

    internal string Message => OriginalProblem.ShortDescriptionForL1;

    internal Image Icon => assistIcon;

    /// <summary>
    /// Static, so all view models share one badge image.
    /// </summary>
    private static readonly Image assistIcon = Icons.ZenranixAssistBadge;

    /// <summary>
    /// With no locations, each text column shows "-". With several, only the first location is used
    /// and the rest are ignored.
    /// </summary>
    private string GetLocationText(System.Func<ILocation, string> textSelector)
    {
      return Locations.Any() ? textSelector(Locations.First()) : "-";
    }

    public bool HasDocumentation()
    {
      return !string.IsNullOrEmpty(DocsUrl);
    }
  }
}
