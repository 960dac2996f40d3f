/*
 * Holds one tree row's state: the checkbox flag, the text used as node label, and the
 * icon-choosing kind.
 */
namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Controls
{
    // Item VM Model
    internal class StaticCodeAnalysisProjectModelTreeItemModel
    {
        public bool IsEnabled { get; set; }
        public string Label  { get; set; }
        public StaticCodeAnalysisProjectModelTreeItemKind Kind { get; set; }

    }
}
