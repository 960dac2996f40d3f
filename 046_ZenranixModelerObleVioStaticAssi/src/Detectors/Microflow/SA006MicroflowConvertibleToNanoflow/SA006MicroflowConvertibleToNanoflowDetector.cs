/*
 * Reports microflows that pass every registered convertibility filter as candidates for conversion
 * to nanoflows. It gathers the microflows of all modules in the Module category as a parallel
 * query, orders the filters by their cost, and creates one filter context that every microflow
 * check shares. A microflow counts as convertible only if all filters accept it, and each accepted
 * microflow becomes one problem located at that microflow.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using System.Linq;
using System.Collections.Generic;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Microflow.SA006MicroflowConvertibleToNanoflow.Filters;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Microflow.SA006MicroflowConvertibleToNanoflow
{
  [Service]
  internal class SA006MicroflowConvertibleToNanoflowDetector : IStaticCodeAnalysisDetector
  {
    private const string RECOMMENDATION_FOR_L2 =
      "There is a potential performance benefit to converting this microflow to a nanoflow, as the logic will be executed on the client side, avoiding round trips to the server.";

    /// <summary>
    /// Filters are supplied by the constructor. They are presumably collected from the registered
    /// services, since every filter class carries the Service attribute.
    /// </summary>
    private IEnumerable<ISA006MicroflowConvertibleToNanoflowFilter> Filters { get; }

    public SA006MicroflowConvertibleToNanoflowDetector(IEnumerable<ISA006MicroflowConvertibleToNanoflowFilter> filters)
    {
      Filters = filters;
    }

    public string Code { get { return "SA006"; } }

    public string CodeDescription { get { return "Microflow convertible to nanoflow"; } }

    string ShortDescription(string microflowName) => $"The microflow '{microflowName}' could be converted to a nanoflow";

    string DescriptionForL2(string microflowName) => $"The microflow '{microflowName}' could be converted to a nanoflow";

    public IEnumerable<StaticCodeAnalysisProblem> DetectProblems(StaticCodeAnalysisContext context)
    {
      // The result is a lazy query, so no filter runs until the caller enumerates it.
      return FilterMicroflows(context)
              .Select(CreateProblemForMicroflow);
    }

    private IEnumerable<IMicroflow> FilterMicroflows(StaticCodeAnalysisContext context)
    {
      var microflows = context.Project.GetModules(ModuleCategory.Module)
       .SelectMany(m => m.GetDocuments<IMicroflow>())
       .AsParallel();

      // Sorting by cost lets the short-circuit in All skip expensive filters once a cheap one has
      // rejected the microflow.
      var m2Filters = Filters.OrderBy(f => f.Cost);
      // A single context is created per call and shared by every microflow and thread in that run.
      SA006FilterContext m2FilterContext = new SA006FilterContext(context);

      return microflows.Where(m => IsMicroflowConvertibleToNanoflow(m, context, m2FilterContext, m2Filters));
    }

    private static bool IsMicroflowConvertibleToNanoflow(IMicroflow microflow, 
      StaticCodeAnalysisContext context,
      SA006FilterContext m2FilterContext, 
      IEnumerable<ISA006MicroflowConvertibleToNanoflowFilter> filters)
    {
      // All stops at the first filter that returns false.
      return filters.All(f => f.Filter(microflow, context, m2FilterContext));
    }

    private StaticCodeAnalysisProblem CreateProblemForMicroflow(IMicroflow microflow)
    {
      return new StaticCodeAnalysisProblem(
          Code,
          ShortDescription(microflow.Name),
          DescriptionForL2(microflow.Name),
          RECOMMENDATION_FOR_L2
        )
        .At(microflow)
        .WithDocument(ConvertDocCategoryToUrl.AssistGeneral);
    }
  }
}
