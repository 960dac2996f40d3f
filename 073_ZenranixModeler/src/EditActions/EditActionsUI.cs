/*
 * Supplies the Undo, Redo, Cut, Copy, Paste and Delete menu items, inserts them at the top of the
 * Edit menu, and sends each click to the currently active IEditActionHandler.
 * OnActiveControlChanged swaps that handler and subscribes to its SelectedObjectChanged event.
 * Content changes in an open project also refresh the items, and every refresh goes through the
 * GUI thread executor. Init must run before InitUI, because InitUI inserts the items that Init
 * creates.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Menus;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Plugins.Gui;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;


namespace Zenranix.Modeler.EditActions
{
	[Utility.Service]
	public class EditActionsUI : GuiPluginBase
	{
		private readonly ILogger logger = LogManager.GetCurrentClassLogger();
		private readonly IProjectManager projectManager;
		private readonly IGuiThreadExecutor guiThreadExecutor;

		private ToolStripMenuItem mnuUndo;
		private ToolStripMenuItem mnuRedo;
		private ToolStripMenuItem mnuCut;
		private ToolStripMenuItem mnuCopy;
		private ToolStripMenuItem mnuPaste;
		private ToolStripMenuItem mnuDelete;

		private IEditActionHandler activeHandler;

		/// <summary>
		/// Set by the constructor, so it refers to the most recently constructed instance.
		/// </summary>
		public static EditActionsUI Instance { get; private set; }

		public EditActionsUI(IProjectManager projectManager, IGuiThreadExecutor guiThreadExecutor)
		{
			this.projectManager = projectManager;
			this.guiThreadExecutor = guiThreadExecutor;
			Instance = this;
		}

		public override void Init()
		{
			projectManager.ProjectOpened += OnProjectOpened;
			projectManager.ProjectClosed += OnProjectClosed;

			// Each click lambda reads activeHandler at click time, not at Init time. All items
			// start disabled until the first refresh.
			mnuUndo = new ToolStripMenuItem("&Undo", null, (s,e) => Undo(activeHandler)) { ShortcutKeys = Keys.Z | Keys.Control, Enabled = false };
			mnuRedo = new ToolStripMenuItem("&Redo", null, (s,e) => Redo(activeHandler)) { ShortcutKeys = Keys.Y | Keys.Control, Enabled = false };
			mnuCut = new ToolStripMenuItem("Cu&t", null, (s,e) => Cut(activeHandler)) { ShortcutKeys = Keys.X | Keys.Control, Enabled = false };
			mnuCopy = new ToolStripMenuItem("&Copy", null, (s,e) => Copy(activeHandler)) { ShortcutKeys = Keys.C | Keys.Control, Enabled = false };
			mnuPaste = new ToolStripMenuItem("&Paste", null, (s,e) => Paste(activeHandler)) { ShortcutKeys = Keys.V | Keys.Control, Enabled = false };
			mnuDelete = new ToolStripMenuItem("&Delete", null, (s,e) => Delete(activeHandler)) { ShortcutKeys = Keys.Delete, Enabled = false };
		}

		public override void InitUI(MenuStrip menuStrip)
		{
			base.InitUI(menuStrip);

			// insert menus at the top of Edit
			var edit = Zenranix.Modeler.Utility.Menus.MenuUtil.GetMenuWithPath(menuStrip, "Edit");
			IEnumerable<ToolStripItem> menuItems = GetMenuItems();
			// The counter places the trailing separator just after the inserted items. The seven
			// items (Undo, Redo, a separator, Cut, Copy, Paste, Delete) fill positions 0 to 6, so
			// the new separator goes at 7.
			int i = 0;
			foreach (var item in menuItems)
				edit.DropDownItems.Insert(i++, item);
			edit.DropDownItems.Insert(i, new ToolStripSeparator());
		}

		/// <summary>
		/// The old handler is unsubscribed before the new one is stored, so an inactive control
		/// stops triggering refreshes. A control that is not an IEditActionHandler leaves
		/// activeHandler null, and the refresh then disables every item.
		/// </summary>
		public override void OnActiveControlChanged(ISelectedObjectProvider control)
		{
			var old = activeHandler;
			var newHandler = control as IEditActionHandler;

			if (old != null)
			{
				LoggerUtil.Trace(logger, "Unsubscribing from SelectedObjectChanged event of {0}", old);
				old.SelectedObjectChanged -= UpdateItems;
			}
			if (newHandler != null)
			{
				LoggerUtil.Trace(logger, "Subscribing to SelectedObjectChanged event of {0}", newHandler);
				newHandler.SelectedObjectChanged += UpdateItems;
			}
			LoggerUtil.Trace(logger, "Setting activeHandler to {0}", newHandler?.ToString() ?? "null");
			activeHandler = newHandler;

			UpdateItems();
		}

		/// <summary>
		/// Each opened project feeds its content changes into the menu refresh, and OnProjectClosed
		/// removes that subscription.
		/// </summary>
		private void OnProjectOpened(IProject project, bool storageChanged)
		{
			project.DocumentContentsChanged += OnDocumentContentsChanged;
		}

		private void OnProjectClosed(IProject project, bool storageChanged)
		{
			project.DocumentContentsChanged -= OnDocumentContentsChanged;
		}

		private void OnDocumentContentsChanged(IEnumerable<IDocumentBase> documents, bool onlyVisualChanges, Zenranix.Modeler.Undo.ChangeSource source)
		{
			UpdateItems();
		}

		#region external interface

		/// <summary>
		/// Use the same editActions on a ITabbedEditor
		/// </summary>
		internal void RegisterEditActions(TaskRegistry registry, ITabbedEditor editor)
		{
			registry.RegisterAction("Cut", () => Cut(editor), "Edit", Result.Conditional(CanCut(editor), ""), null, Keys.X | Keys.Control, false);
			registry.RegisterAction("Copy", () => Copy(editor), "Edit", Result.Conditional(CanCopy(editor), ""), null, Keys.C | Keys.Control, false);
			registry.RegisterAction("Paste", () => Paste(editor), "Edit", Result.Conditional(CanPaste(editor), ""), null, Keys.V | Keys.Control, false);
			registry.RegisterAction("Delete", () => Delete(editor), "Edit", Result.Conditional(CanDelete(editor), ""), null, Keys.Delete, false);
		}

		public ToolStripItem GetEditMenu()
		{
			// Gives the menu that mnuUndo was inserted into, which is null until InitUI has run.
			return mnuUndo.OwnerItem;
		}
		#endregion

		#region private code
		private IEnumerable<ToolStripItem> GetMenuItems()
		{
			yield return mnuUndo;
			yield return mnuRedo;
			yield return new ToolStripSeparator();
			yield return mnuCut;
			yield return mnuCopy;
			yield return mnuPaste;
			yield return mnuDelete;
		}

		#region edit actions
		/// <summary>
		/// Unlike Cut, Copy, Paste and Delete, Undo and Redo do not call UpdateItems themselves.
		/// </summary>
		static void Undo(IEditActionHandler handler)
		{
			if (handler != null)
				handler.HandleEditAction(EditAction.Undo);
		}

		static void Redo(IEditActionHandler handler)
		{
			if (handler != null)
				handler.HandleEditAction(EditAction.Redo);
		}

		internal void Cut(IEditActionHandler handler)
		{
			if (handler != null)
				handler.HandleEditAction(EditAction.Cut);

			UpdateItems();
		}

		internal void Copy(IEditActionHandler handler)
		{
			if (handler != null)
				handler.HandleEditAction(EditAction.Copy);

			UpdateItems();
		}

		internal void Paste(IEditActionHandler handler)
		{
			if (handler != null)
				handler.HandleEditAction(EditAction.Paste);

			UpdateItems();
		}

		internal void Delete(IEditActionHandler handler)
		{
			if (handler != null)
				handler.HandleEditAction(EditAction.Delete);

			UpdateItems();
		}

		static bool CanCut(IEditActionHandler handler)
		{
			return handler != null && handler.CanHandleEditAction(EditAction.Cut);
		}

		static bool CanCopy(IEditActionHandler handler)
		{
			return handler != null && handler.CanHandleEditAction(EditAction.Copy);
		}

		static bool CanPaste(IEditActionHandler handler)
		{
			return handler != null && handler.CanHandleEditAction(EditAction.Paste);
		}

		static bool CanDelete(IEditActionHandler handler)
		{
			return handler != null && handler.CanHandleEditAction(EditAction.Delete);
		}

		/// <summary>
		/// Callers include event handlers, so the work is handed to the GUI thread executor instead
		/// of touching the menu items directly.
		/// </summary>
		void UpdateItems()
		{
			guiThreadExecutor.Execute(DoUpdateItems);
		}

		/// <summary>
		/// With no active handler, all six items are disabled and the Undo and Redo labels are
		/// reset.
		/// </summary>
		void DoUpdateItems()
		{
			// first toolbar/mainmenu dependent stuff ...
			mnuCut.Enabled = CanCut(activeHandler);
			mnuCopy.Enabled = CanCopy(activeHandler);
			mnuPaste.Enabled = CanPaste(activeHandler);
			mnuDelete.Enabled = CanDelete(activeHandler);

			// ... then the handler dependent bits
			if (activeHandler == null)
			{
				mnuUndo.Enabled = false;
				mnuUndo.Text = "&Undo";
				mnuRedo.Enabled = false;
				mnuRedo.Text = "&Redo";
				return;
			}

			// undo
			mnuUndo.Enabled = activeHandler.CanHandleEditAction(EditAction.Undo);

			string undoDescription = activeHandler.GetUndoDescription();
			// Trim removes the trailing space when the description is empty, giving "&Undo". A
			// description such as "Rename" gives "&Undo Rename".
			mnuUndo.Text = ("&Undo " + undoDescription).Trim();

			// redo
			mnuRedo.Enabled = activeHandler.CanHandleEditAction(EditAction.Redo);
			string redoDescription = activeHandler.GetRedoDescription();
			mnuRedo.Text = ("&Redo " + redoDescription).Trim();
		}
		#endregion
		#endregion
	}
}
