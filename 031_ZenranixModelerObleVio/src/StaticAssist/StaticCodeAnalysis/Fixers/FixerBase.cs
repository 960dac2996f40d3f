/*
 * Base for fixers: a subclass decides, for each location, whether it can fix it, and from that the
 * base derives whether a recommendation is fixable and which documents its undo covers.
 */
namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Fixers
{
    using System.Collections.Generic;
    using System.Linq;
    using Zenranix.Modeler.Common;
    using Interfaces;
    using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces.Fixers;

    internal abstract class FixerBase
    {
        protected abstract bool CanFix(ILocation location);

        public bool CanFix(PerformanceBotRecommendation problem) => FixableLocations(problem).Any();

        protected IEnumerable<ILocation> FixableLocations(PerformanceBotRecommendation problem)
            => problem.FilteredLocations.Where(CanFix);

        /// <summary>
        /// Yields the document of every fixable document location, so the same document can appear
        /// more than once.
        /// </summary>
        public IEnumerable<IDocument> DocumentsToUndo(PerformanceBotRecommendation problem) =>
            FixableLocations(problem).OfType<DocumentLocation>().Select(dl => dl.Document);

        public virtual FixerUndoMode UndoMode => FixerUndoMode.AutoSingleDocument;
    }
}
