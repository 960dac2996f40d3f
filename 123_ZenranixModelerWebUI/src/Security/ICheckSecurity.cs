// The page model's own security check: a model object that checks the access rules of what it uses.
using Zenranix.Modeler.WebUI.Forms;

namespace Zenranix.Modeler.WebUI.Security
{
    /// <summary>
    /// Implemented by the model objects that check the access rules of what they use (condition
    /// settings, table cells); problems are reported through the info, the result tells whether
    /// the object passed.
    /// </summary>
    public interface ICheckSecurity
    {
        bool CheckSecurity(ISecurityCheckInfo info);
    }
}
