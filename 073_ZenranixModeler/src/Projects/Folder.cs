/*
 * Concrete project folder that holds a name, sits inside another IFolder, and can be deleted,
 * copied and renamed. FolderBase supplies its folder and document lists, container routing and
 * transactional add and remove. Renaming goes through an IRenamer, and the folder is saved through
 * IStorageUI after its name changes.
 */
using System.Diagnostics;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Projects
{
	[ModelClass("Projects", "Folder", SdkName="Projects$Folder")]
	[DebuggerDisplay("Folder {Name}")]
	public sealed class Folder : FolderBase, IConcreteFolder, IUndoManagerProvider
	{
		public const string DEFAULT_NAME = "";

		[ModelProperty("Name", RetentionType.Always, SdkName="name", IsPublic=true)]
		public override string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		/// <summary>
		/// Casts the base StorageContainer, which FolderBase routes through
		/// ProjectStructureManager, so a container that is not an IFolder throws
		/// InvalidCastException here.
		/// </summary>
		public new IFolder Container
		{
			get
			{
				return (IFolder) base.StorageContainer;
			}
			set
			{
				base.StorageContainer = value;
			}
		}

		private string name;

		#region IHasContext Members

		/// <summary>
		/// Both context lookups delegate to the container and return null when the folder has none.
		/// </summary>
		public override IModule GetModule()
		{
			return Container?.GetModule();
		}

		public override IProject GetProject()
		{
			return Container?.GetProject();
		}

		#endregion

		#region IDeletable Members

		public bool CanBeDeleted()
		{
			return true;
		}

		public void Delete()
		{
			// Only takes the folder out of its parent's list, and throws a null reference error
			// when there is no container.
			this.Container.RemoveFolder(this);
		}

		#endregion

		#region ICopyable Members

		public bool CanBeCopied()
		{
			return true;
		}

		public Common.ICopyable GetCopy()
		{
			return Replicator.MakeCopy<Folder>(this, this.Container, typeof(FolderBase));
		}

		#endregion

		#region IUndoManagerProvider Members

		public UndoManager GetUndoManager()
		{
			return null;
		}

		#endregion

		public Folder(IFolder container, string name) :
			base(container)
		{
			this.name = name;
		}

		[UsedImplicitly]
		private Folder(IFolder container) :
			this(container, DEFAULT_NAME)
		{
		}

		public bool Rename(IRenamer renamer, IStorageUI storageUI, ActionMode mode, string newName, bool confirm = true)
		{
			var project = this.GetProject();
			// The sibling names passed for checking include this folder's current name. The
			// callback that sets Name and then saves the folder under the project is handed to the
			// renamer, which decides whether it runs.
			return renamer.Rename(
				project, mode, this, NameConfig.AllowEverythingConfig, Name, newName,
				this.Container.GetFolderNames(),
				() =>
				{
					Name = newName;
					storageUI.SaveUnit(project, this, info: null);
				}, confirm: confirm);

		}

		public bool ObsoleteRename(ActionMode mode, string newName, bool confirm = true)
		{
			return Rename(ServiceLocator.ObsoleteResolve<IRenamer>(), ServiceLocator.ObsoleteResolve<IStorageUI>(), mode, newName, confirm);
		}
	}
}
