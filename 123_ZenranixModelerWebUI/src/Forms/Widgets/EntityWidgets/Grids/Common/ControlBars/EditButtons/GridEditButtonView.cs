/*
 * Editor view of the edit button. It supplies the properties form, adds context-menu items for the
 * default page and the per-specialization pages, accepts a dropped Page as the new default page,
 * and offers all pages as connector targets. Menu items that need the grid's entity are disabled
 * while the grid has none.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using Node = Zenranix.Modeler.Controls.Tree.Node;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.PageSettingss;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.EditButtons {
	internal class GridEditButtonView : GridControlBarButtonView<GridEditButton>, IConnectorTarget, IDragDropTarget, IContextMenu {
		public GridEditButtonView(GridControlBarView container, GridEditButton element)
			: base(container, element) {
		}

		protected override IDocumentObjectForm GetPropertiesFormObject() {
			return new GridEditButtonForm(this);
		}

		/// <summary>
		/// The menu holds the default page's go-to item and its select/generate items, a separator,
		/// a submenu with one entry per specialization that has a page id, the edit dialog entry
		/// and a closing separator. The submenu is enabled only when the grid has an entity and the
		/// submenu has at least one entry.
		/// </summary>
		public List<ToolStripItem> GetExtraContextMenuItems(TabbedEditorControl formBuilder, System.Drawing.Point location) {
			List<ToolStripItem> result = new List<ToolStripItem>();
			var entity = (Element.Container.Container.EntityId != null ? Element.Container.Container.GetEntity() : null);
			result.Add(Element.PageSettings.GetGotoFormItem());
			result.AddRange(Element.PageSettings.GetSelectAndGeneratePageItems());
			result.Add(new ToolStripSeparator());
			var gotoPage = new ToolStripMenuItem("Go to page for specialization");
			result.Add(gotoPage);
			foreach (var pageForSpecialization in Element.PagesForSpecializations) {
				if (pageForSpecialization.PageSettings.PageId != null) {
					var pageItem = new ToolStripMenuItem(pageForSpecialization.EntityId + " (" + pageForSpecialization.PageSettings.PageId + ")", null, (a, b) => DocumentUtil.Edit(pageForSpecialization.PageSettings.Page));
					// An entry whose page id does not resolve to a page is listed but disabled.
					pageItem.Enabled = pageForSpecialization.PageSettings.Page != null;
					gotoPage.DropDownItems.Add(pageItem);
				}
			}
			gotoPage.Enabled = entity != null && gotoPage.DropDownItems.Count > 0;
			var editPages = new ToolStripMenuItem("Edit pages for specializations", null, (a, b) => Element.EditFormBindings());
			editPages.Enabled = entity != null;
			result.Add(editPages);
			result.Add(new ToolStripSeparator());
			return result;
		}

		#region IDragDropTarget Members

		/// <summary>
		/// Anything that is not a Page is refused with the given message.
		/// </summary>
		public Result Accepts(object obj) {
			return Result.Conditional(obj is Page, "The edit button only accepts pages.");
		}

		public void Drop(object obj, System.Drawing.Point location) {
			// Runs only after Accepts, so the cast holds; it sets the default page's id as one
			// undoable property change labelled "page".
			UndoManager.PropDo(Element, "page", () => Element.PageSettings.PageId = ((Page)obj).Identifier);
		}

		#endregion

		#region IConnectorTarget Members

		/// <summary>
		/// All pages in every module category are offered; disableReason is left unchanged.
		/// </summary>
		public List<Node> GetConnectorNodes(ref string disableReason) {
			var result = new List<Node>();
			result.AddRange(Element.GetDocumentNodes<Page>(true, ModuleCategory.All));
			return result;
		}

		#endregion

	}
}
