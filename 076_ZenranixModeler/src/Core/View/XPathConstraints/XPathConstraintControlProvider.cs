/*
 * Adds the XPath constraint row to a property group: a text box showing the current constraint,
 * and a button that opens XPathConstraintForm in an undoable transaction.
 */
using System;
using System.Text.RegularExpressions;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.XPathConstraints;

namespace Zenranix.Modeler.Core.View.XPathConstraints
{
    public static class XPathConstraintControlProvider
    {
        public static void AddXPathConstraintControl(IGroup grp, IXPathConstraintContext context, Func<XPathConstraint> getter, Action<XPathConstraint> setter, IUndoManagerProvider undoManagerProvider, Action<IGroup, IXPathConstraintContext> collectHintBox = null, Action<IGroup> collectAppendButtons = null, bool isEditable = true)
        {
            // The button reads "View..." when not editable, and a null constraint shows as an
            // empty box.
            grp.AddTextBoxAndButton("XPath constraint", isEditable ? "Edit..." : "View...", () => FormSpecUtil.ObsoleteShowEtoDialogInTransaction(new XPathConstraintForm(Localizations.I18n("Edit XPath Constraint"), context, getter, setter, collectHintBox, collectAppendButtons, isEditable), undoManagerProvider, "edit XPath constraint"))
                .Get(() => CleanupWhiteSpaces(getter()?.ToString() ?? ""));
        }
        public static string CleanupWhiteSpaces(string xPath)
        {
            // Removes whitespace around square brackets and collapses space runs to one, e.g. "a
            // [ b ]" becomes "a[b]". The lookahead needs an even number of quotes ahead, so text
            // inside quoted literals is left as it is.
            return Regex.Replace(xPath, "\\s*( |\\[|\\])\\s*(?=([^']*'[^']*')*[^']*$)", "$1");
        }   
    }
}
