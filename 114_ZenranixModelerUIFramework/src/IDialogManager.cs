/*
 * Public entry point for showing a form spec or a DialogBase as a dialog, with an undo-provider
 * variant and a TransactionCommitted event that carries an IUndoManagerProvider.
 */
using System;
using Zenranix.Modeler.Controls.Dialogs;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.UIFramework
{
    public interface IDialogManager
    {
        event Action<IUndoManagerProvider> TransactionCommitted;

        bool ShowEtoDialogInTransaction(IFormSpec formSpec, IUndoManagerProvider provider, LocalizableString actionDescription);

        bool ShowEtoDialog(IFormSpec formSpec);

        void ShowEtoDialog(DialogBase dialog);
    }
}
