/*
 * Contract for setting up the taskbar jump list and applying changes to it.
 */
using System.Windows.Shell;

namespace Zenranix.Modeler.Core.View.Windows.Taskbar
{
    internal interface IJumpListManager
    {
        JumpList JumpList { get; }

        void InitJumpList();
        void ApplyChanges();
    }
}
