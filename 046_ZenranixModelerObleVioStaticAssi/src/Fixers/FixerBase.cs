/*
 * Base for fixers that decide per location whether they apply. A problem counts as fixable when
 * any of its locations passes the subclass check, and the undo set is the documents behind those
 * locations.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces.Fixers;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Fixers
{
    internal abstract class FixerBase
    {
        /// <summary>
        /// Per-location test supplied by each concrete fixer; the public overload and
        /// FixableLocations both build on it.
        /// </summary>
        protected abstract bool CanFix(ILocation location);

        public bool CanFix(StaticCodeAnalysisProblem problem)
        {
            // True when at least one location is fixable, so a problem with no locations is never
            // fixable.
            return FixableLocations(problem).Any();
        }

        protected IEnumerable<ILocation> FixableLocations(StaticCodeAnalysisProblem problem)
        {
            return problem.Locations.Where(CanFix);
        }

        public IEnumerable<IDocument> DocumentsToUndo(StaticCodeAnalysisProblem problem)
        {
            // Only document-based locations yield a document, so fixable locations of other kinds
            // add nothing to the undo set.
            return FixableLocations(problem).OfType<DocumentLocation>().Select(dl => dl.Document);
        }

        /// <summary>
        /// Fixers default to single-document undo unless they override this.
        /// </summary>
        public virtual FixerUndoMode UndoMode => FixerUndoMode.SingleDocument;
    }
}
