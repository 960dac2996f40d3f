/*
 * A framework control that is also a form, able to commit pending edits with validation, commit,
 * or cancel.
 */
using System.Windows.Forms;
using Zenranix.Modeler.Utility.UIFramework.Controls;

namespace Zenranix.Modeler.Utility.UIFramework.Forms
{
    public interface IUIFrameworkForm : IUIFrameworkControl
    {
        bool CommitEditAndValidate();
        void Commit();
        void Cancel();
    }
}
