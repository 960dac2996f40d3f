/*
 * Shows a three-way Save, Discard or Cancel question with an optional "don't ask again" flag, and
 * maps the chosen label onto SaveChangesResult.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.MainWindow
{
    internal static class SaveChangesDialog
    {
        internal static SaveChangesResult Show(
            LocalizableString question, 
            LocalizableString details,
            IDialogs dialogs,
            Pointer<bool> dontAskPointer)
        {
            // Save is passed as the default answer, and dontAskPointer lets the dialog record the
            // user's "don't ask again" choice.
            var result = dialogs.AskQuestion(
                question, 
                details,
                new List<LocalizableString>
                {
                    "Save",
                    "Discard",
                    "Cancel"
                }, 
                "Save", 
                dontAskPointer);
            
            switch (result)
            {
                case "Save":
                    return SaveChangesResult.Save;
                case "Discard":
                    return SaveChangesResult.Discard;
                case "Cancel":
                    return SaveChangesResult.Cancel;
                // Any answer other than the three offered labels is treated as an error and
                // throws.
                default:
                    throw new ApplicationException("SaveChangesDialog: unknown result from Dialogs.AskQuestion.");
            }
        }
    }
}
