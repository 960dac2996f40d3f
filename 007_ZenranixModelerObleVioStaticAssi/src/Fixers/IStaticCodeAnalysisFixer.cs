/*
 * Contract for a fix offered on a StaticCodeAnalysisProblem: CanFix tells whether it applies, Fix
 * applies it and returns a summary, and DocumentsToUndo and UndoMode describe undo handling.
 */
using Zenranix.Modeler.Common;
using System.Collections.Generic;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces.Fixers
{
    public interface IStaticCodeAnalysisFixer
    {
        bool CanFix(StaticCodeAnalysisProblem problem);
        StaticCodeAnalysisFixResult Fix(StaticCodeAnalysisProblem problem);
        string Description { get; }
        string ShortDescription { get; }
        IEnumerable<IDocument> DocumentsToUndo(StaticCodeAnalysisProblem problem);
        FixerUndoMode UndoMode { get; }
    }
}
