using System.Collections.Generic;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces.Fixers
{
    public interface IStaticCodeAnalysisFixer
    {
        /// <summary>
        /// Called on every enumeration of GetFixersThatCanFix, so the answer can change as the
        /// model changes.
        /// </summary>
        bool CanFix(PerformanceBotRecommendation problem);
        StaticCodeAnalysisFixResult Fix(PerformanceBotRecommendation problem);

        string Description { get; }
        string ShortDescription { get; }

        /// <summary>
        /// The documents the fix changes, used to set undo points.
        /// </summary>
        IEnumerable<IDocument> DocumentsToUndo(PerformanceBotRecommendation problem);
        FixerUndoMode UndoMode { get; }
    }

    public enum FixerUndoMode
    {
        /// <summary>
        /// Auto undo points without user input - applying the fixer will immediately resolve the root cause of the recommendation
        /// </summary>
        AutoSingleDocument,
        /// <summary>
        /// Manual undo points by user input - applying the fixer will resolve the root cause of the recommendation after manually applying the changes from the user
        /// </summary>
        MultiDocument,
    }
}
