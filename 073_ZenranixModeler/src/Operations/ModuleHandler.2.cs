/*
 * Adds, removes and reorders the modules of a project, keeping user modules ordered by a numeric
 * SortIndex. Both add methods and MoveModule go through InsertModule. For user modules,
 * InsertModule places the module in the user list and derives its SortIndex from its neighbours,
 * then registers it with the project. Changed modules are saved through the storage UI only when
 * the project has a file path. MoveModule removes the module before reinserting it, so the index
 * it computes refers to the list without the moved module.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Operations
{
    [Service]
    internal class ModuleHandler : IModuleHandler
    {
        const string OBLITERATE = "Delete module and user data";
        const string CANCEL = "Cancel";
        private readonly IStorageUI storageUI;

        public ModuleHandler(IStorageUI storageUI)
        {
            this.storageUI = storageUI;
        }

        public void AddUserModule(IProject project, IModule module)
        {
            // Passing the current count appends the module after every existing user module.
            InsertModule(project, project.GetModules(ModuleCategory.User).Count, module, true);
        }

        public void AddAppStoreModule(IProject project, IModule module)
        {
            // App store modules skip sort-index handling and are only registered, so the index
            // passed here has no effect.
            InsertModule(project, 0, module, false);
        }

        internal void InsertModule(IProject project, int index, IModule module, bool isUserModule)
        {
            if (isUserModule)
            {
                var siblings = project.GetModules(ModuleCategory.User);
                siblings.Insert(index, module);

                if (siblings.Count == 1)
                {
                    module.SortIndex = 0;
                }
                else if (index == 0)
                {
                   // Inserted first: the module gets one less than the old first module, e.g. a
                   // neighbour at 5 gives 4.
                   module.SortIndex = siblings[1].SortIndex - 1;
                }
                else if (index == siblings.Count - 1)
                {
                    // Inserted last: the module gets one more than the module before it.
                    module.SortIndex = siblings[siblings.Count - 2].SortIndex + 1;
                }
                else
                {
                    // Middle insert: the module takes its predecessor's value. Every module
                    // sharing that value, except the first match in list order, is then spread
                    // over the gap up to the next higher value. Example: predecessor 4 and next 10
                    // leave only the new module in toUpdate, so the span is (10-4)/2=3 and the
                    // module gets 7. Integer division means a gap of 1 gives a span of 0, leaving
                    // the values equal.
                    var sort = siblings[index - 1].SortIndex;
                    module.SortIndex = sort;
                    var toUpdate = siblings.Where(m => m.SortIndex == sort).Skip(1).ToList();
                    var nextModuleItem = siblings.FirstOrDefault(m => m.SortIndex > sort);
                    var singleSortSpan = nextModuleItem == null ? 1 : (nextModuleItem.SortIndex - sort) / (toUpdate.Count + 1);
                    foreach (var m in toUpdate)
                    {
                        sort += singleSortSpan;
                        m.SortIndex = sort;
                        // The inserted module is saved further down, so only its shifted siblings
                        // are saved here, and only for a project with a file path.
                        if (m != module && !string.IsNullOrEmpty(project.FilePath))
                        {
                            this.storageUI.SaveUnit(m, project);
                        }
                    }
                }
            }

            project.AddModule(module);
            // A project without a file path gets only the in-memory change, with no save and no
            // structure-changed event.
            if (!string.IsNullOrEmpty(project.FilePath))
            {
                this.storageUI.SaveUnit(module, project);
                project.RaiseStructureChanged();
            }
        }

        public void DeleteModule(IProject project, IModule module)
        {
            var message = $"WARNING: If you delete a module, all of its user data will be lost the next time you deploy. If you want to replace this module by a newer version, simply import or download the newer version and choose 'Replace' in the 'Import Module' dialog.\r\n\r\nAre you sure you want to delete the {module.TypeAndName()}?";

            // The second callback asks a warning question with Cancel as the default, and it
            // yields true only when the delete option is chosen.
            new Deleter(project).DeleteUnit(module, () =>
            {
                project.UnsafeDeleteModule(module);
            }, () => Dialogs.AskWarning(message, new[] { OBLITERATE, CANCEL }, CANCEL) == OBLITERATE);
        }

        public void MoveModule(IProject project, IModule moduleToMove, IModule targetModule, bool after)
        {
            if (targetModule == moduleToMove)
            {
                return;
            }

            // The cast assumes the module implements IFromAppStore; app store modules cannot be
            // reordered.
            if (((IFromAppStore) moduleToMove).FromAppStore)
            {
                throw new System.InvalidOperationException("Marketplace modules cannot be moved");
            }
            
            // Removing the module first means that IndexOf below finds the target in the list
            // without the moved module.
            project.UnsafeDeleteModule(moduleToMove);
            var siblings = project.GetModules(ModuleCategory.User);
            // A null target puts the module first; otherwise the module goes directly before or
            // after the target, depending on the flag.
            var index = targetModule == null ? 0 : siblings.IndexOf(targetModule) + (after ? 1 : 0);
            InsertModule(project, index, moduleToMove, true);
        }
    }
}
