using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.WebPageEditors;

namespace Zenranix.Modeler.WebUI.Forms
{
	/// <summary>
	/// The tab that edits a form-like document (page, snippet, layout, template, building block):
	/// it holds the form's root view and view state and shows the web page editor the
	/// <see cref="IWebPageEditorProvider"/> builds for it. Written from its callers (the form view
	/// providers through <see cref="IFormEditorFactory"/>, the web page editor, the widget views).
	/// </summary>
	public class FormEditor : TabbedEditorControl, IFormEditor
	{
		private readonly IWebPageEditor pageEditor;
		private FormView formView;

		public FormEditor(FormBase form, IWebPageEditorProvider webPageEditorProvider)
			: base(form)
		{
			Form = form;
			ViewState = new ViewState();
			formView = FormView.CreateView(null, form, this, null, ViewState, IsInViewMode);
			pageEditor = webPageEditorProvider.Create(this);
			var control = pageEditor.CreateControl();
			control.Dock = DockStyle.Fill;
			Controls.Add(control);
		}

		/// <summary>
		/// Opens the properties form of an element as a dialog; true when it was closed with OK.
		/// </summary>
		public static bool ShowEditForm(IFormSpec form)
		{
			return FormSpecUtil.ShowDialog(form);
		}

		public FormBase Form { get; }

		public ViewState ViewState { get; }

		/// <summary>
		/// This editor edits the form; no caller opens it only for viewing.
		/// </summary>
		public bool IsInViewMode => false;

		public override bool IsInNeutralMode => pageEditor.IsInNeutralMode;

		public override void RebuildContents()
		{
			formView = FormView.CreateView(null, Form, this, null, ViewState, IsInViewMode);
			pageEditor.RefreshContents();
		}

		public override void FocusElement(FocusInfo focusInfo)
		{
			var view = FindView(focusInfo.Element as IDocumentObject);
			if (view == null)
				return;
			Selection.Set(view);
			pageEditor.EnsureVisible(view);
		}

		public override void Shown()
		{
			pageEditor.SetVisible(true);
		}

		public override void OnTabVisibilityChanged(bool isVisible)
		{
			pageEditor.SetVisible(isVisible);
		}

		protected override void EditorClosed()
		{
			pageEditor.EditorClosed();
		}

		public override bool CanHandleEditAction(EditAction action)
		{
			return pageEditor.CanHandleEditAction(action) || base.CanHandleEditAction(action);
		}

		protected override void JustHandleEditAction(EditAction action)
		{
			if (!pageEditor.HandleEditAction(action))
				base.JustHandleEditAction(action);
		}

		/// <summary>
		/// The structure mode draws the form on the graphical form editor, which takes an
		/// <see cref="IFormView"/>; the form view built here is not one, so the page editor stays.
		/// </summary>
		public void OpenStructureMode(bool isDesignModeAvailable)
		{
		}

		public void EditElementProperties(IDocumentObject element)
		{
			var view = FindView(element);
			if (view != null && view.CanEditProperties)
				view.EditProperties();
		}

		public void DeleteSelection(IDeletableView view)
		{
			if (view == null || !view.CanBeDeleted())
				return;
			IView next = null;
			UndoManager.Do(Form, "delete", () => next = view.Delete());
			Selection.Set((object)next ?? formView);
		}

		/// <summary>
		/// The view of the element in the form's view tree; the form's own view for the form, null
		/// when the element has no view.
		/// </summary>
		public IFormsView FindView(IDocumentObject element)
		{
			if (element == null)
				return null;
			if (ReferenceEquals(element, Form))
				return formView as IFormsView;
			return GetAllViews(formView).OfType<IHasElement>().FirstOrDefault(view => ReferenceEquals(view.Element, element));
		}

		/// <summary>
		/// No view of the page model offers menu items of its own.
		/// </summary>
		public IEnumerable<ToolStripItem> GetContextMenuItems(IDocumentObject element)
		{
			return Enumerable.Empty<ToolStripItem>();
		}

		/// <summary>
		/// A toolbox item dragged onto the form becomes the element it creates.
		/// </summary>
		public IMoveableView GetDragDropObject(object obj)
		{
			return (obj as IToolBarItem)?.CreateElement(formView);
		}

		private static IEnumerable<IView> GetAllViews(IView view)
		{
			yield return view;
			if (view is IContainerView container)
			{
				foreach (var child in container.GetChildren(false))
				foreach (var descendant in GetAllViews(child))
					yield return descendant;
			}
		}
	}
}
