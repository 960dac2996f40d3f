/*
 * Adds two kinds of editor controls to a UI group: a text box with an "Edit..." button for a
 * microflow expression, and a selector for an identifier that can also jump to the object it
 * points to. Both read and write through the supplied pointer or selector.
 */
using System;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Projects;
using Zenranix.Common.Util;

namespace Zenranix.Modeler.Common {
    public static class GroupBaseUtil {
        public static TypedControlSpec<string> AddExpressionEditor(this IGroup grp, string name, Pointer<MicroflowExpression> expressionPtr, Func<IMicroflowExpressionContext> getContext) {
            // The text box shows the current expression in compacted form, and the button opens
            // the full editor.
            return grp.AddTextBoxAndButton(name, "Edit...", () => EditExpression(name, expressionPtr, getContext), true, false)
                .Get(() => expressionPtr.Get().Apply(e => e.ToString().Compactify()));
        }

        public static void EditExpression(string name, Pointer<MicroflowExpression> expressionPtr, Func<IMicroflowExpressionContext> getContext) {
            // The context is fetched at the moment the editor opens, not when the control is
            // added; the form is disposed when the using block ends.
            using (EditExpressionForm form = new EditExpressionForm(name, getContext(), expressionPtr.Get())) {
                // Only OK writes the new expression back; any other result leaves the pointer
                // untouched.
                if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                    expressionPtr.Set(form.Expression);
                }
            }
        }

        public static TypedControlSpec<TIdentifier> AddIdentifierSelector<TIdentifier, TObject>(this IGroup groupBase, IHasContext context, string name, Func<TObject, SelectorResult<TObject>> select) where TIdentifier : class, IIdentifier where TObject: class, IIdentifiable, IDocumentObject {
            // The select callback gets the object the current identifier resolves to, or null when
            // no identifier is set, and its choice is mapped back to that object's identifier. The
            // second callback navigates to the selected object.
            return groupBase.AddSelector(name, (TIdentifier id) => select((TObject)id?.ResolveUntypedUncached(context).Value).Select((TObject d) => (TIdentifier)(object)d?.Identifier), (TIdentifier id) => {
                if (id != null) {
                    Result<IIdentifiable> result = id.ResolveUntypedUncached(context);
                    if (result.Successful) {
                        TObject object2 = (TObject)result.Value;
                        // The object's document is opened with focus on the object itself.
                        DocumentUtil.Edit(object2.GetDocument(), new FocusInfo(object2));
                    } else {
                        // A failed resolution shows the resolver's error message, ended with a
                        // period.
                        Dialogs.Info(result.ErrorMessage + ".");
                    }
                } else {
                    Dialogs.Info("Nothing has been selected.");
                }
            });
        }
    }
}
