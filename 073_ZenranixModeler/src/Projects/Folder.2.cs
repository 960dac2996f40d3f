/*
 * A named folder in the project tree that asks its parent for the module and project, and holds
 * subfolders and documents through FolderBase. Deleting detaches it from the parent, and copying
 * goes through Replicator. Renaming hands a Renamer the parent's folder names and a callback. The
 * callback assigns the new name and saves the folder via IStorageUI.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Projects
{
    [System.Diagnostics.DebuggerDisplay("Folder {Name}")]
    [ModelClass("Projects", "Folder", SdkName = "Projects$Folder")]
    public sealed class Folder : FolderBase, IConcreteFolder
    {
        public const string DEFAULT_NAME = "";
        private string name;

        /// <summary>
        /// Hides the base Container with a typed view; assigning a value that isn't an IStorageUnit
        /// throws InvalidCastException.
        /// </summary>
        public new IFolder Container { get { return (IFolder)base.StorageContainer; } set { base.StorageContainer = (IStorageUnit)value; } }

        public override IModule GetModule()
        {
            return Container.GetModule();
        }

        public override IProject GetProject()
        {
            return Container.GetProject();
        }

        public bool CanBeDeleted()
        {
            return true;
        }

        public void Delete()
        {
            // Only unlinks this folder from the parent's folder list; its documents stay inside
            // this object.
            Container.RemoveFolder(this);
        }

        public bool CanBeCopied()
        {
            return true;
        }

        public ICopyable GetCopy()
        {
            return Replicator.MakeCopy(this, Container, typeof(FolderBase));
        }

        public UndoManager GetUndoManager()
        {
            return null; // We use the Project's UndoManager
        }

        public bool Rename(ActionMode mode, string newName, bool confirm = true)
        {
            var project = GetProject();

            var renamer = new Renamer(project);

            // The names list comes from the parent, so it also contains this folder's current
            // name.
            return renamer.Rename(
                mode,
                this,
                new NameConfig { AllowEverything = true },
                Name,
                newName,
                Container.GetFolderNames(), delegate
                {
                    // Callback handed to Renamer: assigns the field and saves this folder under
                    // the project fetched above.
                    Name = newName;
                    ServiceLocator.Resolve<IStorageUI>().SaveUnit(this, project);
                }, confirm: confirm);
        }

        public Folder(IFolder container, string name)
            : base(container)
        {
            this.name = name;
        }

        /// <summary>
        /// Takes only the container; the name starts as DEFAULT_NAME, the empty string.
        /// </summary>
        [UsedImplicitly]
        private Folder(IFolder container)
            : this(container, DEFAULT_NAME)
        {
        }

        [ModelProperty("Name", RetentionType.Mandatory, SdkName = "name", IsPublic = true)]
        public override string Name { get { return name; } set { name = value; } }
    }
}
