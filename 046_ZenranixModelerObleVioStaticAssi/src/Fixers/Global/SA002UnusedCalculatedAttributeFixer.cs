/*
 * Offers a fix for a static analysis problem by deleting the calculated attribute the problem
 * points at. A problem is fixable when one of its locations is a document location holding an
 * Attr. Fix picks that location, removes the attribute through its container and reports the
 * deleted attribute's full name.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces.Fixers;
using Zenranix.Modeler.Utility;
using System.Linq;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Fixers.Global
{
    internal class SA002UnusedCalculatedAttributeFixer : FixerBase, IStaticCodeAnalysisFixer
    {
        protected override bool CanFix(ILocation location)
        {
            return GetAttributeFromLocation(location).HasValue;
        }

        private Option<Attr> GetAttributeFromLocation(ILocation location)
        {
            if (location is DocumentLocation documentLocation && documentLocation.Object is Attr attribute)
                return Option.Some(attribute);
            return Option.None;
        }

        public StaticCodeAnalysisFixResult Fix(StaticCodeAnalysisProblem problem)
        {
            var attribute = GetAttributeFromProblem(problem);
            attribute.Container.DeleteAttribute(attribute);
            return new StaticCodeAnalysisFixResult($"Deleted the unused calculated attribute '{attribute.FullName}'");
        }

        private Attr GetAttributeFromProblem(StaticCodeAnalysisProblem problem)
        {
            // Single throws unless exactly one of the problem's locations holds an attribute.
            var location = problem.Locations.Single(l => GetAttributeFromLocation(l).HasValue);
            return GetAttributeFromLocation(location).Value;
        }

        public string Description => "Zenranix Assist: Delete unused calculated attribute";

        public string ShortDescription => "Delete attribute";
    }
}
