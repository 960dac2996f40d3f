/*
 * Tells group header rows apart from rows for individual codes.
 */
namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Controls.BestPracticeTree
{
    public enum BestPracticeTreeItemKind
    {
        GroupRow,
        CodeRow
    }
}
