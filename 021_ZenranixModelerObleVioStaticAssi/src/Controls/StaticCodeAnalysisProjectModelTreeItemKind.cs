/*
 * Lists the project element kinds a tree item can stand for; the column chooses its icon from
 * this.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Controls
{
    internal enum StaticCodeAnalysisProjectModelTreeItemKind
    {
        DomainModel,
        Microflow,
        Module,
        Page,
    }
}
