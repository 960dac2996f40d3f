using System;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.ModelSDK.Structures;

namespace Zenranix.Modeler.Common
{
	/// <summary>
	/// Empty is 0 by 0, which is the same as the default struct value.
	/// </summary>
	public struct Dimensions
	{
		public static Dimensions Empty
		{
			get { return new Dimensions(0, 0); }
		}

		public int Width { get; }
		public int Height { get; }

		public Dimensions(int width, int height)
		{
			this.Width = width;
			this.Height = height;
		}
	}

	[SelectableElement]
	public abstract class Document : StorageUnit, IDocument
	{
		/// <summary>
		/// Each document has its own undo history, and Save marks it as saved.
		/// </summary>
		public UndoManager UndoManager { get; } = new UndoManager();

		protected Document(IStorageUnit container)
			: base(container)
		{
		}

		public override IStorageUnit StorageContainer
		{
			// The container is routed through ProjectStructureManager. The setter passes the base
			// assignment to the manager as a callback.
			get { return ProjectStructureManager.GetUnitContainer(this, base.StorageContainer); }
			set { ProjectStructureManager.SetUnitContainer(this, value, () => base.StorageContainer = value); }
		}

		public Guid GetID()
		{
			return this.ID;
		}

		/// <summary>
		/// The document can still be edited
		/// </summary>
		public bool IsDesignTimeEditable
		{
			get
			{
				IModule module = GetModule();

				if (module == null)
					return true; //if this module is null, then we're in a pad, which is editable

				var kind = module.Type;

				switch (kind)
				{
					case ModuleType.System:

						return true; //System documents are editable

					// A protected solution module is editable only once the document has been
					// overridden; other protected modules fall through to false.
					case ModuleType.Protected when module.ModuleSettings.ProtectedModuleType == ProtectedModuleType.Solution && HasBeenOverridden:

						return true;
					default:

						return false; //We don't support editing anything else
				}
			}
		}

		/// <summary>
		/// Determines whether the document in question can be overridden in the solution module by running a microflow that updates the document
		/// </summary>
		public bool CanBeOverriden
		{
			get
			{
				// Same module test as the protected case of IsDesignTimeEditable, but without
				// requiring HasBeenOverridden.
				return GetModule()?.Type == ModuleType.Protected &&
						GetModule()?.ModuleSettings.ProtectedModuleType == ProtectedModuleType.Solution;
			}
		}

		/// <summary>
		/// Flag to indicate that the document has been overridden in the solution modules
		/// Keep in sync with the (read-only) settings tab.
		/// </summary>
		public bool HasBeenOverridden
		{
			get;
			set;
		}

		public abstract IModule GetModule();
		public abstract IProject GetProject();

		public void Save(IStorageUI storageUI, IProgressInfo info = null, bool raiseEvents = true)
		{
			storageUI.SaveUnit(GetProject(), this, info, raiseEvents);

			// Runs only after SaveUnit returns, so if saving throws, the undo history is not
			// marked as saved.
			UndoManager.MarkAsSaved();
		}

		public void RaiseContentsChanged(bool onlyVisualChanges = false, ChangeSource source = null)
		{
			// Raises the event for this document alone, passed as a one-element sequence.
			GetProject().RaiseDocumentContentsChanged(this.Singleton(), onlyVisualChanges, source);
		}

		public IDocument GetDocument()
		{
			return this;
		}

		public virtual IFolder GetFolderBase()
		{
			return GetModule();
		}

		public UndoManager GetUndoManager()
		{
			return UndoManager;
		}

		public virtual string GetHelpPageName()
		{
			return "";
		}

		public IDocumentObject GetUntypedContainer()
		{
			// A document is a root, so it has no containing document object.
			return null;
		}

		IElement IElement.GetUntypedContainer()
		{
			return null;
		}
	}
}
