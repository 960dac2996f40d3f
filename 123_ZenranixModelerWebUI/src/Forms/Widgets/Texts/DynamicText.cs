/*
 * Models a page text whose content is a client template owned by the widget, with a render mode
 * and a native text style kept in undo-aware fields. The public constructor always creates the
 * template and, when isNew is true, fills in the placeholder "Text"; the private single-argument
 * constructor passes false and leaves the template text empty. Check runs the widget checks first
 * and then the template's own.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Texts
{
	/// <summary>
	/// A text on a page: a client template (with parameters filled from attributes or
	/// expressions), shown as plain text, a paragraph or a heading.
	/// </summary>
	[ModelClass("Forms", "DynamicText", SdkName = "Pages$DynamicText")]
	public class DynamicText : ConditionallyVisibleWidget
	{
		private readonly UndoAware<ClientTemplate> _content;
		private readonly UndoAware<TextRenderMode> _renderMode;
		private readonly UndoAware<NativeTextStyle> _nativeTextStyle;

		public DynamicText(IWidgetContainer container, bool isNew)
			: base(container)
		{
			// Starts null and is replaced a few lines below, once the other fields exist.
			_content = new UndoAware<ClientTemplate>(this, null);
			_renderMode = new UndoAware<TextRenderMode>(this, TextRenderMode.Text);
			_nativeTextStyle = new UndoAware<NativeTextStyle>(this, NativeTextStyle.Text);
			// Assigned through the property so the template's Container points at this widget.
			Content = new ClientTemplate(this);
			if (isNew)
			{
				Content.TemplateText.CurrentText = "Text";
			}
		}

		[UsedImplicitly]
		private DynamicText(IWidgetContainer container)
			: this(container, false)
		{
		}

		[ModelProperty("Content", RetentionType.Owned, SdkName = "content")]
		public ClientTemplate Content
		{
			get { return _content.Value; }
			set
			{
				_content.Value = value;
				if (value != null)
					value.Container = this;
			}
		}

		[ModelProperty("RenderMode", RetentionType.Persistent, SdkName = "renderMode")]
		public TextRenderMode RenderMode
		{
			get { return _renderMode.Value; }
			set { _renderMode.Value = value; }
		}

		[ModelProperty("NativeTextStyle", RetentionType.Persistent, SdkName = "nativeTextStyle")]
		public NativeTextStyle NativeTextStyle
		{
			get { return _nativeTextStyle.Value; }
			set { _nativeTextStyle.Value = value; }
		}

		public override bool HasTabIndex => false;

		public override void Check(IProblems problems)
		{
			base.Check(problems);
			Content.Check(problems, true);
		}
	}
}
