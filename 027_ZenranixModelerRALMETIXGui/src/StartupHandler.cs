/*
 * Answers the runtime connector's startup questions by asking the user. One method asks whether to
 * create a missing database, and the other shows a modal dialog about synchronizing the database
 * schema.
 */
using System.Windows.Forms;
using Zenranix.Modeler.RuntimeConnector;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.RALMETIXGui
{
    [Service]
    public class StartupHandler : IStartupHandler
    {
        #region IStartupHandler

        public bool ShouldCreateDatabase(string databaseName)
        {
            return Dialogs.AskQuestionTopLevel("Database '" + databaseName + "' does not exist yet. Create it?");
        }

        public bool ShouldSynchronizeDatabase(DdlCommands ddlCommands, SynchronizationReason synchronizationReason, int numberOfCommands)
        {
            // The dialog is built and shown through the WPF application dispatcher, and Invoke
            // blocks the caller until the user answers. Only a Yes result counts as consent, and
            // the using block disposes the dialog afterwards.
            return System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                using (SyncDbDialog form = new SyncDbDialog(ddlCommands, synchronizationReason, numberOfCommands))
                    return form.ShowAsModalDialogTopLevel() == DialogResult.Yes;
            });
        }

        #endregion IStartupHandler
    }
}
