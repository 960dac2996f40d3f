/*
 * Raises the project's structure-changed event once now.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.ProtectedModules
{
    public static class ExportLevelUtil
    {
        public static void RaiseUndoAwareStructureChanged(this IHasExportLevel element)
        {
            element.GetProject().RaiseStructureChanged();
            // The same event is registered for both do and undo, so views also refresh whenever
            // the change is undone or redone.
            element.GetUndoManager().AddAction(
                doCode: () => element.GetProject().RaiseStructureChanged(),
                undoCode: () => element.GetProject().RaiseStructureChanged());
        }
    }
}
