/*
 * Base for best-practice fixers. A subclass decides whether it can fix one location, and the base
 * turns that into two answers: whether a recommendation can be fixed, and which documents the
 * fixes touch.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces.Fixers;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Fixers
{
    public abstract class FixerBase
    {
        protected abstract bool CanFix(ILocation location);

        public virtual FixerUndoMode UndoMode => FixerUndoMode.UndoAndRedoFixWhenUndoingRescan;

        public bool CanFix(BestPracticeBotRecommendation recommendation)
        {
            return this.FixableLocations(recommendation).Any();
        }

        protected IEnumerable<ILocation> FixableLocations(BestPracticeBotRecommendation recommendation)
        {
            return recommendation.FilteredLocations.Where(CanFix);
        }

        public IEnumerable<IDocument> DocumentsToUndo(BestPracticeBotRecommendation recommendation)
        {
            // Yields one entry for each fixable document location, so two locations in the same
            // document return that document twice. Locations of other kinds are dropped.
            return this.FixableLocations(recommendation)
                       .OfType<DocumentLocation>()
                       .Select((DocumentLocation dl) => dl.Document);
        }
    }
}
