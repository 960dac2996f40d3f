/*
 * Extension-facing proxy for a modeler module: folder behaviour from the base class plus the
 * module's name, qualified name and app store metadata. Every setter goes through the running
 * proxy transaction. The name is validated through Rename, while the app store fields go through
 * Change, which skips unchanged values and records the old value for undo.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Extension.Model;
using Zenranix.Modeler.Extension.Model.Projects;
using Zenranix.Modeler.Extension.Loader.ModelProxies.Transactions;
using Zenranix.Modeler.Storage;
using ActionMode = Zenranix.Modeler.Common.ActionMode;
using Module = Zenranix.Modeler.Projects.Module;

namespace Zenranix.Modeler.Extension.Loader.ModelProxies.Projects
{
    internal class ModuleProxy : FolderBaseProxy, IModule
    {
        /// <summary>
        /// A concrete Module reference, kept next to the base class's FolderBase one, for the
        /// module-only members.
        /// </summary>
        private readonly Module original;

        public ModuleProxy(Module original, ProxyCache proxyCache) : base(original, proxyCache)
        {
            this.original = original;
        }

        public string Id => original.ID.ToString();
        public IQualifiedName<IModule> QualifiedName => original.Identifier.ProxyId<IModule>(proxyCache);

        public string Name
        {
            get => original.Name;
            set
            {
                var originalValue = original.Name;
                if (originalValue == value)
                    return;
                proxyCache.GetRunningTransaction().RunAction(original,
                    () =>
                    {
                        // A rejected or duplicate name makes CheckAndDo return false, which is
                        // raised as an argument error. The undo renames back with plain Do.
                        Validate.Argument(original.Rename(ActionMode.CheckAndDo, value, false),
                            "Name is not valid or is not unique");
                    }, () =>
                    {
                        original.Rename(ActionMode.Do, originalValue, false);
                    });
            }
        }

        public bool FromAppStore
        {
            get => original.FromAppStore;
            // These fields use Change's default, so unlike microflow exclusion they raise no
            // structure-changed event.
            set => proxyCache.GetRunningTransaction().Change(original, original.FromAppStore, value,
                x => original.FromAppStore = x);
        }

        public string AppStoreGuid
        {
            get => original.AppStoreGuid;
            set => proxyCache.GetRunningTransaction().Change(original, original.AppStoreGuid, value,
                x => original.AppStoreGuid = x);
        }

        public string AppStoreVersionGuid
        {
            get => original.AppStoreVersionGuid;
            set => proxyCache.GetRunningTransaction().Change(original, original.AppStoreVersionGuid, value,
                x => original.AppStoreVersionGuid = x);
        }

        public string AppStoreVersion
        {
            get => original.AppStoreVersion;
            set => proxyCache.GetRunningTransaction().Change(original, original.AppStoreVersion, value,
                x => original.AppStoreVersion = x);
        }

        public int AppStorePackageId
        {
            // The model keeps the package id as text; this API hands it out as a number (0 when
            // it is empty or not a number).
            get => int.TryParse(original.AppStorePackageId, out var packageId) ? packageId : 0;
            // The value is written back as text, and Change compares the texts. For example, a
            // stored "abc" reads as 0, and setting 0 then compares "abc" with "0" and writes "0".
            set => proxyCache.GetRunningTransaction().Change(original, original.AppStorePackageId, value.ToString(),
                x => original.AppStorePackageId = x);
        }
    }
}
