/*
 * Describes one selectable kind of MxType: its caption, a default instance, the matching test, its
 * controls, and the steps for checking and completing a selection.
 */
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.CodeActions
{
    interface IMxTypeView<out T> where T : MxType
    {
        string Caption { get; }

        T Create();
        bool IsFor(MxType type);

        void CollectControls(ICodeAction codeAction, IGroup grp);

        bool IsComplete(MxType newValue);
        void CompleteSelection(ICodeAction codeAction, MxType newValue);
    }
}
