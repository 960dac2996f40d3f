/*
 * Extension methods that swap a Commit or Delete activity for its external-object counterpart.
 * Each builds the new action on the same activity container and copies the refresh-in-client flag.
 * It takes the variable name passed in, or otherwise the old action's variable. It assigns the new
 * action to the container inside one UndoManager step, so the swap can be undone as a single named
 * change.
 */
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    public static class ExternalActionExtensions
    {
        /// <summary>
        /// A null variableName keeps the Commit activity's own variable.
        /// </summary>
        public static void ReplaceBySendExternalObject(this CommitAction commitAction, string variableName = null)
        {
            UndoManager.Do(commitAction.Container, Localizations.I18n("Replace Commit activity by a {0} activity", SendExternalObject.CAPTION), () =>
            {
                commitAction.Container.Action = new SendExternalObject(commitAction.Container)
                {
                    VariableName = variableName ?? commitAction.CommitVariableName,
                    RefreshInClient = commitAction.RefreshInClient,
                };
            });
        }

        /// <summary>
        /// A null variableName keeps the Delete activity's own variable.
        /// </summary>
        public static void ReplaceByDeleteExternalObject(this DeleteAction deleteAction, string variableName = null)
        {
            UndoManager.Do(deleteAction.Container, Localizations.I18n("Replace Delete activity by a {0} activity", DeleteExternalObject.CAPTION), () =>
            {
                deleteAction.Container.Action = new DeleteExternalObject(deleteAction.Container)
                {
                    VariableName = variableName ?? deleteAction.DeleteVariableName,
                    RefreshInClient = deleteAction.RefreshInClient,
                };
            });
        }
    }
}
