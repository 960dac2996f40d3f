/*
 * Offers a fix that deletes one attribute named by a recommendation. CanFix accepts a location
 * only when it is a DocumentLocation whose object is an Attr. Fix finds that location among the
 * problem's filtered locations, removes the attribute from its container and reports the problem
 * code with the attribute's full name.
 */
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces.Fixers;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Fixers.Global
{
    internal class MXP002UnusedCalculatedAttributeFixer : FixerBase, IStaticCodeAnalysisFixer
    {
        protected override bool CanFix(ILocation location)
        {
            return GetAttributeFromLocation(location).HasValue;
        }

        private Option<Attr> GetAttributeFromLocation(ILocation location)
        {
            // A null location, a location of another kind or an object that is not an Attr all end
            // up as None.
            return (location as DocumentLocation)?.Object is Attr attr ? Option.Some(attr) : Option.None;
        }

        public StaticCodeAnalysisFixResult Fix(PerformanceBotRecommendation problem)
        {
            var attributeToDelete = GetAttributeFromProblem(problem);
            // The full name is read after the deletion, only to build the message.
            attributeToDelete.Container.DeleteAttribute(attributeToDelete);
            return new StaticCodeAnalysisFixResult(problem.Code + ": Deleted the unused calculated attribute '" + attributeToDelete.FullName + "'");
        }

        private Attr GetAttributeFromProblem(PerformanceBotRecommendation problem)
        {
            // Single throws if none or more than one filtered location holds an Attr, so a problem
            // must point at exactly one attribute.
            var location = problem.FilteredLocations.Single(l => GetAttributeFromLocation(l).HasValue);
            return GetAttributeFromLocation(location).Value;
        }

        public string Description => "Zenranix Assist: Delete unused calculated attribute";
        public string ShortDescription => "Fix";
    }
}
