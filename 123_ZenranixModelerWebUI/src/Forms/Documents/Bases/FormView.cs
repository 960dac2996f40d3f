using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets;

namespace Zenranix.Modeler.WebUI.Forms.Documents.Bases
{
	/// <summary>
	/// The root view of an open form-like document (page, snippet, layout, template) in the page
	/// editor: the widget views of the form hang under it, it holds the form's view state, and it
	/// offers the widget categories that may be placed on this kind of form. Written from its
	/// callers (the widget views, the template tasks and the page editor's model proxy).
	/// </summary>
	public class FormView : View<FormView>, IFormsContainerView, IUndoManagerProvider
	{
		private static readonly string[] ToolbarCategoryNames =
		{
			WidgetTypeRegistry.LAYOUT_CATEGORY,
			WidgetTypeRegistry.COMMON_CATEGORY,
			WidgetTypeRegistry.CONTAINER_CATEGORY,
			WidgetTypeRegistry.NAVIGATION_CATEGORY,
			WidgetTypeRegistry.DATA_CATEGORY,
			WidgetTypeRegistry.INPUT_CATEGORY,
			WidgetTypeRegistry.FILE_CATEGORY,
			WidgetTypeRegistry.BUTTON_CATEGORY,
			WidgetTypeRegistry.REPORTING_CATEGORY,
			WidgetTypeRegistry.ADD_ON_CATEGORY,
		};

		private List<IWidgetView> children;

		protected FormView(IFormsContainerView container, FormBase form, IFormEditor formEditor, IView selection, ViewState viewState, bool isInViewMode)
			: base(container)
		{
			Form = form;
			FormEditor = formEditor;
			Selection = selection;
			ViewState = viewState;
			IsInViewMode = isInViewMode;
			children = CreateChildren();
		}

		/// <summary>
		/// A page gets a <see cref="PageView"/>, any other form a plain form view.
		/// </summary>
		public static FormView CreateView(IFormsContainerView container, FormBase form, IFormEditor formEditor, IView selection, ViewState viewState, bool isInViewMode)
		{
			var page = form as Page;
			return page != null
				? new PageView(container, page, formEditor, selection, viewState, isInViewMode)
				: new FormView(container, form, formEditor, selection, viewState, isInViewMode);
		}

		public FormBase Form { get; }

		IFormBase IFormsContainerView.Form => Form;

		/// <summary>
		/// The editor the view is shown in; null where the view only stands for the form (a selection
		/// outside an editor).
		/// </summary>
		public IFormEditor FormEditor { get; }

		public IView Selection { get; set; }

		/// <summary>
		/// What the views remember about the elements while the form is open (active tab page,
		/// caption being edited).
		/// </summary>
		public ViewState ViewState { get; }

		public bool IsInViewMode { get; }

		/// <summary>
		/// Raised when a view under this one changed in a way that asks for the contents to be laid
		/// out again (a caption that starts or stops being edited).
		/// </summary>
		public event Action RebuildContentsPlease;

		public void RaiseRebuildContentsPlease()
		{
			RebuildContentsPlease?.Invoke();
		}

		/// <summary>
		/// The widget categories of the toolbox, each with the widgets that may be placed on this
		/// kind of form.
		/// </summary>
		public IEnumerable<WidgetTypeCategory> GetToolbarCategories()
		{
			var registry = PluginBase<WidgetTypeRegistry>.Instance;
			return ToolbarCategoryNames.Select(name => registry.GetCategory(name, false, Form.GetType())).ToList();
		}

		public IEnumerable<IView> GetChildren(bool onlyVisible)
		{
			return children;
		}

		public IView DeleteChild(IMoveableView childView)
		{
			var widgetView = childView as IWidgetView;
			if (widgetView != null)
			{
				Form.RemoveChild(widgetView.Widget);
				children = CreateChildren();
			}
			return this;
		}

		public UndoManager GetUndoManager()
		{
			return Form.GetUndoManager();
		}

		public override void Paint(Graphics graphics)
		{
			foreach (var child in children)
			{
				child.Paint(graphics);
			}
		}

		public override bool CanEditProperties => false;

		private List<IWidgetView> CreateChildren()
		{
			return Form.GetTopLevelWidgets().Select(widget => PlatformWidgetRegistry.CreateView(widget, this)).Where(view => view != null).ToList();
		}
	}
}
