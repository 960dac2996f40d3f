/*
 * Undo modes a fixer reports through IStaticCodeAnalysisFixer.UndoMode.
 */
namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces.Fixers
{
    public enum FixerUndoMode
    {
        AutoSingleDocument,
        MultiDocument
    }
}
