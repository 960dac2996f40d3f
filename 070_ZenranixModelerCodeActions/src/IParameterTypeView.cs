/*
 * Edits one parameter type: it gives a caption, adds controls for a code action, exposes the
 * resulting ParameterType, and answers OnOKPressed.
 */
using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.CodeActions
{
    public interface IParameterTypeView
    {
        string Caption { get;}

        ParameterType ParameterType { get;}
        
        void CollectControls(IGroup grp, ICodeAction codeAction);

        bool OnOKPressed();
    }
}
