/*
 * A tab page that builds its controls, editable or read-only, follows module role additions,
 * renames, duplicates and deletions, and is notified when it is shown and when it is closed.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Core.View.Security
{
    public interface IModuleViewAccessFormTabPage
    {
        void CollectControls(TabPageSpec tabControl, bool editable);

        void RenameModuleRole(ModuleRoleIdentifier oldModuleRoleIdentifier, ModuleRoleIdentifier identifier);

        void DuplicateModuleRole(ModuleRole original, ModuleRole newModuleRole);

        void DeleteModuleRole(ModuleRole role);

        void AddModuleRole(ModuleRole role);

        void Shown();

        void OnClose();
    }
}
