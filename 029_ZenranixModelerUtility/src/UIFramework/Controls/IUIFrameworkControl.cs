/*
 * Common contract for framework controls: rebuild their contents and focus the element holding a
 * given object.
 */
using System.Windows.Forms;

namespace Zenranix.Modeler.Utility.UIFramework.Controls
{
    public interface IUIFrameworkControl
    {
        void RebuildContents();
        void FocusElement(object obj);
    }
}
