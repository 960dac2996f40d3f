/*
 * Asks the user whether to save changes to a named document, then maps the chosen button label to
 * a SaveChangesResult. The labels offered to Dialogs.AskQuestion must match the comparisons below
 * exactly.
 */
using System;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common
{
	internal static class SaveChangesDialog
	{
		internal static SaveChangesResult Show(string documentTitle, string extraMessage)
		{
			string text = "Do you want to save the changes to " + documentTitle + "?";
			// An empty extra message adds nothing; any other text goes on its own line after the
			// question.
			if (extraMessage != "")
			{
				text = text + Environment.NewLine + extraMessage;
			}
			string text2 = Dialogs.AskQuestion(text, new string[]
			{
				"Save",
				"Discard",
				"Cancel"
			}, "Save");
			if (text2 == "Save")
			{
				return SaveChangesResult.Save;
			}
			if (text2 == "Discard")
			{
				return SaveChangesResult.Discard;
			}
			if (text2 == "Cancel")
			{
				return SaveChangesResult.Cancel;
			}
			// Reached only if AskQuestion returns a label other than the three offered.
			throw new ApplicationException("SaveChangesDialog: unknown result from Dialogs.AskQuestion.");
		}
	}
}
