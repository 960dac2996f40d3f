/*
 * Shared editor view for data view control bar buttons. It adds a "Use as close button" task,
 * gives the close button's caption a suffix, and exposes its size through IFormsView.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.ControlBars;
using Zenranix.Modeler.WebUI.Forms.ButtonBars;
using System.Drawing;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews.ControlBar
{
	internal abstract class DataViewControlBarButtonView<TButton> : ControlBarButtonView<TButton>, IDataViewControlBarButtonView
		where TButton : DataViewControlBarButton
	{
		private const string CLOSE_BUTTON_CATEGORY = "close button";

		protected DataViewControlBarButtonView(IControlBarView container, TButton element) : base(container, element)
		{ }

		public override void RegisterTasks(TaskRegistry registry, TabbedEditorControl tabbedEditor, Point location)
		{
			base.RegisterTasks(registry, tabbedEditor, location);

			registry.RegisterCategory(CLOSE_BUTTON_CATEGORY, 40);
			// The task sets IsCloseButton inside an undo step labelled "is close button". That
			// takes the close slot from whichever button held it before.
			registry.RegisterAction("Use as close button", () => UndoManager.PropDo(ControlBarItem, "is close button",
						() => ((DataViewControlBarButton)ControlBarItem).IsCloseButton = true), CLOSE_BUTTON_CATEGORY);
		}

		protected override string CaptionSuffix
		{
			get
			{
				// Returns " (close)" only for the bar's current close button and an empty string
				// for every other button.
				if (Element.IsCloseButton)
				{
					return " (close)";
				}
				return "";
			}
		}

		/// <summary>
		/// Explicit IFormsView members that forward width and height to the base view.
		/// </summary>
		int IFormsView.Width { get { return base.Width; } set { base.Width = value; } }
		int IFormsView.Height { get { return base.Height; } set { base.Height = value; } }
	}
}
