/*
 * Holds a group box's model state: its child widgets and its header settings (caption, whether the
 * header shows, collapsibility, header mode), each kept in an undo-aware wrapper. Both
 * constructors create every wrapper before anything is assigned and then build a caption template,
 * so Caption is non-null right after construction. Child widgets are inserted and replaced through
 * ElementUtil and removed from the list directly. Check validates the caption only while the
 * header is shown.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.Texts;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.GroupBoxes
{
	/// <summary>
	/// A container that shows its widgets, one under the other, under a header with a caption;
	/// it may be collapsible.
	/// </summary>
	[ModelClass("Forms", "GroupBox", SdkName = "Pages$GroupBox")]
	public class GroupBox : ConditionallyVisibleWidget, IWidgetContainer
	{
		private readonly UndoAwareList<Widget> widgets;
		private readonly UndoAware<ClientTemplate> _caption;
		private readonly UndoAware<bool> _showHeader;
		private readonly UndoAware<GroupBoxCollapsible> _collapsible;
		private readonly UndoAware<GroupBoxRenderMode> _headerMode;

		/// <summary>
		/// With isNew the caption starts with the default text "Group box"; otherwise the fresh
		/// template's text is left untouched.
		/// </summary>
		public GroupBox(IWidgetContainer container, bool isNew)
			: base(container)
		{
			widgets = new UndoAwareList<Widget>(this);
			_caption = new UndoAware<ClientTemplate>(this, null);
			_showHeader = new UndoAware<bool>(this, true);
			_collapsible = new UndoAware<GroupBoxCollapsible>(this, GroupBoxCollapsible.No);
			_headerMode = new UndoAware<GroupBoxRenderMode>(this, GroupBoxRenderMode.Div);
			// The wrappers must already exist here, since the Caption setter writes through
			// _caption and sets the new template's container to this group box.
			Caption = new ClientTemplate(this);
			if (isNew)
			{
				Caption.TemplateText.CurrentText = "Group box";
			}
		}

		/// <summary>
		/// Marked as used implicitly, so nothing shown calls it; it builds a group box without the
		/// default caption text.
		/// </summary>
		[UsedImplicitly]
		private GroupBox(IWidgetContainer container)
			: this(container, false)
		{
		}

		[ModelProperty("Widgets", RetentionType.Embedded, SdkName = "widgets")]
		public IList<Widget> Widgets => widgets;

		/// <summary>
		/// The caption in the header; it may hold parameters, like other client templates.
		/// </summary>
		[ModelProperty("CaptionTemplate", RetentionType.Owned, SdkName = "caption")]
		public ClientTemplate Caption
		{
			get { return _caption.Value; }
			set
			{
				_caption.Value = value;
				// A null caption is stored as is; only a non-null template gets this group box as
				// its container.
				if (value != null)
					value.Container = this;
			}
		}

		/// <summary>
		/// The caption as older projects stored it, a plain text; null when they showed no
		/// header. The caption conversion moves it into the caption template.
		/// </summary>
		[ModelProperty("Caption", RetentionType.LoadOnly)]
		public Text OldCaptionText { get; set; }

		[ModelProperty("ShowHeader", RetentionType.Persistent, SdkName = "showHeader")]
		public bool ShowHeader
		{
			get { return _showHeader.Value; }
			set { _showHeader.Value = value; }
		}

		[ModelProperty("Collapsible", RetentionType.Persistent, SdkName = "collapsible")]
		public GroupBoxCollapsible Collapsible
		{
			get { return _collapsible.Value; }
			set { _collapsible.Value = value; }
		}

		[ModelProperty("HeaderMode", RetentionType.Persistent, SdkName = "headerMode")]
		public GroupBoxRenderMode HeaderMode
		{
			get { return _headerMode.Value; }
			set { _headerMode.Value = value; }
		}

		public override bool HasTabIndex => false;

		public override bool IsLayoutWidget => true;

		public override void Check(IProblems problems)
		{
			base.Check(problems);
			// With the header hidden the caption is skipped, so its problems are not reported.
			if (ShowHeader)
				Caption.Check(problems, false);
		}

		public void InsertWidget(int index, Widget widget)
		{
			ElementUtil.InsertChild(this, widgets, index, widget, true);
		}

		public void RemoveChild(IFormsElement child)
		{
			// A child that is not a Widget makes this cast throw InvalidCastException.
			widgets.Remove((Widget) child);
		}

		public void ReplaceChild(IWidget child, IEnumerable<IWidget> replacements, bool fix = true)
		{
			ElementUtil.ReplaceChild(this, widgets, child, replacements);
		}
	}
}
