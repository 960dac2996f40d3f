/*
 * The editor view for the create button. It supplies the properties form, the task menu actions,
 * drag-and-drop of entity paths and pages, and the connector nodes. Every change goes through the
 * UndoManager. When the view is created outside a template form, it asks the user for an entity at
 * once. The preselected entity comes from a list view near the button.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using Node = Zenranix.Modeler.Controls.Tree.Node;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.PageSettingss;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.NewButtons {
	using WebUI.Forms.Common;
	using WebUI.Forms.Documents.Bases;
	using WebUI.Forms.Elements;
	using WebUI.Forms.Widgets.EntityWidgets.DataSources;
	using WebUI.Forms.Widgets.EntityWidgets.ListViews;

	internal class NewButtonView : ButtonView<NewButton>, IConnectorTarget, IDragDropTarget {
		private const string ENTITY_CATEGORY = "select entity";

		public NewButtonView( IFormsContainerView container, NewButton element ) : base( container, element ) {
			Created += HandleCreated;
		}

		protected override IDocumentObjectForm GetPropertiesFormObject() {
			return new NewButtonForm(this);
		}

		public override void RegisterTasks( TaskRegistry registry, TabbedEditorControl tabbedEditor, Point location ) {
			base.RegisterTasks(registry, tabbedEditor, location);

			registry.RegisterCategory(ENTITY_CATEGORY, 25f);
			var data = "Go to entity";
			// When a path is set but does not resolve, Entity is null, and the label ends in an
			// empty pair of parentheses.
			if (Element.EntityPath != null) {
				data += " (" + Element.Entity + ")";
			}
			// Without a resolved entity, the action is registered as failed with a reason instead
			// of an action to run.
			var goto_entity_result = Element.Entity == null
				? Result.Failure<Action>("No valid entity selected")
				: Result.Success<Action>(EditEntity);
			registry.RegisterAction(data, goto_entity_result, ENTITY_CATEGORY, ImageRegistry.Get(typeof(Entity)));
			registry.RegisterAction("Select entity...", () => SelectAndSetEntity(Element.EntityPath), ENTITY_CATEGORY);
			PageSettingsUtil.RegisterTasks(Element.PageSettings, registry);
		}
		private void EditEntity() {
			var doc = Element.Entity.GetDocument();
			// When the entity has no document, nothing is opened.
			if (doc == null) {
				return;
			}
			DocumentUtil.Edit(doc, new FocusInfo(Element.Entity));
		}

		private void SelectAndSetEntity(EntityPath initialSelection) {
			// The form's selector is reused, so the same path filter applies. A selection without
			// a value leaves the current path unchanged.
			var selectedpath = new NewButtonForm(this).SelectEntityPath(initialSelection);
			if (selectedpath.HasValue) {
				SetEntityPath(selectedpath.Value);
			}
		}

		/// <summary>
		/// Returns the entity selector nodes followed by the page nodes. disableReason is left
		/// untouched.
		/// </summary>
		public List<Node> GetConnectorNodes(ref string disableReason) {
			var result = NewButtonForm.GetSelectorNodes(Element, Element.EntityPath);
			result.AddRange(Element.GetDocumentNodes<Page>());
			return result;
		}

		Result IDragDropTarget.Accepts(object obj) {
			if (obj as EntityPath != null) {
				return Result.Success();
			}

			if (obj is Page) {
				return Result.Success();
			}

			return Result.Failure("The create button only accepts pages and entities.");
		}

		void IDragDropTarget.Drop(object obj, Point location) {
			var entityPath = obj as EntityPath;
			if (entityPath != null) {
				SetEntityPath(entityPath);
			}
			else if (obj is Page) {
				// Dropping a page sets the page settings' PageId as an undoable property change
				// named "page".
				UndoManager.PropDo(Element, "page", () => Element.PageSettings.PageId = ((Page)obj).Identifier);
			}
		}

		private void SetEntityPath(EntityPath entityPath) {
			UndoManager.Do(Element, "set entity (path)", () => Element.EntityPath = entityPath);
		}

		private void HandleCreated() {
			var form = Element.GetForm();
			// In template forms, no entity prompt is shown.
			if (form is TemplateFormBase) {
				return;
			}

			// The scope is the nearest enclosing list view, or the whole form when there is none.
			// The first other list view inside that scope, skipping the scope itself, supplies the
			// suggested path. For example, a button in list view L that contains list view M with
			// an entity path source preselects M's path.
			IFormsElementContainer listView = (IFormsElementContainer)Element.FindEnclosingWidget<ListView>() ?? form;
			var dataSourceListView =
				listView.GetAllStorageObjects<ListView>().FirstOrDefault(view => view != listView);
			// If no list view is found, or its data source is not an EntityPathSource, the
			// selector opens with no path given.
			var entityPath = (dataSourceListView?.DataSource as EntityPathSource)?.EntityPath;
			SelectAndSetEntity(entityPath);
		}
	}
}
