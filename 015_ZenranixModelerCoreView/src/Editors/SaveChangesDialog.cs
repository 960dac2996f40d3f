/*
 * Asks the user whether to save changes, offering Save, Discard and Cancel with Save as the
 * default, and maps the chosen caption to a SaveChangesResult.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Editors
{
    internal static class SaveChangesDialog
    {
        internal static SaveChangesResult Show(string documentTitle, string extraMessage)
        {
            string message = $"Do you want to save the changes to {documentTitle}?";
            // A non-empty extra message goes on its own line below the question.
            if (extraMessage != "")
            {
                message += Environment.NewLine + extraMessage;
            }
            string result = Dialogs.AskQuestion(message, new List<string> { "Save", "Discard", "Cancel" }, "Save");
            if (result == "Save")
            {
                return SaveChangesResult.Save;
            }
            if (result == "Discard")
            {
                return SaveChangesResult.Discard;
            }
            if (result == "Cancel")
            {
                return SaveChangesResult.Cancel;
            }
            // Any answer other than the three offered captions is treated as an error.
            throw new ApplicationException("SaveChangesDialog: unknown result from Dialogs.AskQuestion.");
        }
    }
}
