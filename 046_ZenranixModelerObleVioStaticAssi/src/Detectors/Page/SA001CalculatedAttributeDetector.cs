/*
 * Reports rule SA001 for every usage of a calculated attribute found on a page inside a list view,
 * data view or data grid. DetectProblems hands the context to
 * DomainModelUtils.FindCalculatedAttributesOnPages, which does the searching. This class only
 * turns each returned usage into a problem that carries the code, the texts, the recommendation
 * and the document link. Each problem is located at the attribute and at the object that uses it,
 * where these are known.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Refs;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Utils;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Page
{
    [Service]
    internal class SA001CalculatedAttributeDetector : IStaticCodeAnalysisDetector
    {
        private const string Recommendation = "Consider using a stored attribute instead.";

        public string Code => "SA001";

        public string CodeDescription => "Calculated Attribute";

        private static string ShortDescription(string attributeName) => "Using a calculated attribute '" + attributeName + "'";

        private static string Description(string attributeName) => "Using a calculated attribute '" + attributeName + "' may impact performance.";

        public IEnumerable<StaticCodeAnalysisProblem> DetectProblems(StaticCodeAnalysisContext context)
        {
            return CalculatedAttributesIn(context);
        }

        private IEnumerable<StaticCodeAnalysisProblem> CalculatedAttributesIn(StaticCodeAnalysisContext context)
        {
            var result = DomainModelUtils.FindCalculatedAttributesOnPages(context);
            return CreateProblemsForUsagesOfCalculatedAttributes(result.UsagesOfCalculatedAttrs, result.CalculatedAttrs);
        }

        private IEnumerable<StaticCodeAnalysisProblem> CreateProblemsForUsagesOfCalculatedAttributes(IEnumerable<Usage> usagesOfCalculatedAttrs, IEnumerable<IAttr> calculatedAttrs)
        {
            var problems = new List<StaticCodeAnalysisProblem>();
            usagesOfCalculatedAttrs
                .Where(IsUsageOfCalculatedAttribute)
                .ForEach(usage =>
                {
                    var origin = usage.Origin;
                    // A usage that starts from an attribute reference names its attribute by id.
                    // Single throws unless exactly one calculated attribute has that id, and the
                    // return skips the identifier branch below.
                    if (origin is AttributeRef reference)
                    {
                        var attribute = calculatedAttrs.Single(a => a.Identifier == reference.AttributeId);
                        problems.Add(CreateProblemFor(attribute.Name, Option.Some(attribute), reference.Container));
                        return;
                    }
                    
                    var container = usage.Origin;
                    // Otherwise the attribute identifier is resolved against the origin, which
                    // also becomes the second location; a usage with a null origin produces no
                    // problem.
                    if (!(container is null) && usage.Identifier is AttributeIdentifier id)
                    {
                        var identifier = IdentifierUtil.Resolve(id, container);
                        problems.Add(CreateProblemFor(usage.Identifier.Name, Option.Some(identifier), container));
                    }
                });
            return problems;
        }

        private bool IsUsageOfCalculatedAttribute(Usage usage)
        {
            return !(usage is null) && (usage.Origin is AttributeRef || usage.Identifier is AttributeIdentifier);
        }

        private StaticCodeAnalysisProblem CreateProblemFor(string attrName, Option<IAttr> attribute, IDocumentObject container)
        {
            // The full name is preferred in the texts. With no attribute the plain name is used,
            // so a name of 'Total' yields "Using a calculated attribute 'Total' may impact
            // performance."
            var attrFullName = attribute.HasValue ? attribute.Value.FullName : attrName;
            var problem = new StaticCodeAnalysisProblem(Code, ShortDescription(attrFullName), Description(attrFullName), Recommendation)
                .WithDocument(ConvertDocCategoryToUrl.AssistGeneral);
            // Locations are added in order, attribute first and then container, each only when
            // present.
            if (attribute.HasValue)
                problem.At(attribute.Value);
            if (!(container is null))
                problem.At(container);
            return problem;
        }
    }
}
