/*
 * Models a multi-line text input bound to a string attribute, holding a row count and two
 * localized messages used when a maximum length applies. The property setters route changes
 * through UndoManager.PropDo under a label, so each edit is recorded for undo. The two Text
 * objects are also exposed directly and registered in CollectTexts, so text collection finds them.
 * On export, WriteWidgetProperties adds the text area's own client settings after the base class
 * has written its properties, and the client type is reported as mxui.widget.TextArea.
 */
using System.Collections.Generic;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.TextWidgets;
using Newtonsoft.Json;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.Utility.Gui;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.TextAreas
{
	[ModelClass("Forms", "TextArea")]
	public class TextArea : TextWidget
	{
		public const int DEFAULT_NUMBER_OF_LINES = 5;

		/// <summary>
		/// Only string attributes can be bound to a text area; this one list is shared by every
		/// instance.
		/// </summary>
		private static readonly List<System.Type> allowedTypes = ListUtil.New<System.Type> (typeof(StringAttributeType));

		/// <summary>
		/// Row count; the form and the designer view treat 0 as growing automatically.
		/// </summary>
		private readonly UndoAware<int> _numberOfLines;
		Zenranix.Modeler.Texts.Text counterMessageText;
		Zenranix.Modeler.Texts.Text textTooLongMessageText;

		public TextArea (IWidgetContainer container)
			: base(container)
		{
			_numberOfLines = new UndoAware<int> (this, DEFAULT_NUMBER_OF_LINES);
			// Both messages start as empty en_US texts.
			counterMessageText = new Zenranix.Modeler.Texts.Text(this, "en_US", "");
			textTooLongMessageText = new Zenranix.Modeler.Texts.Text(this, "en_US", "");
		}

		[ModelProperty("NumberOfLines")]
		public int NumberOfLines
		{
			get { return _numberOfLines.Value; }
			set
			{
				UndoManager.PropDo(this, "number of lines", () => _numberOfLines.Value = value);
			}
		}

		public string CounterMessage
		{
			get { return counterMessageText.CurrentText; }
			set
			{
				UndoManager.PropDo(this, "counter message", () => counterMessageText.CurrentText = value);
			}
		}

		[ModelProperty("CounterMessage")]
		public Zenranix.Modeler.Texts.Text CounterMessageText
		{
			get { return this.counterMessageText; }
			internal set { this.counterMessageText = value; }
		}

		public string TextTooLongMessage
		{
			get { return textTooLongMessageText.CurrentText; }
			set
			{
				UndoManager.PropDo(this, "text too long message", () => textTooLongMessageText.CurrentText = value);
			}
		}

		[ModelProperty("TextTooLongMessage")]
		public Zenranix.Modeler.Texts.Text TextTooLongMessageText
		{
			get { return this.textTooLongMessageText; }
			internal set { this.textTooLongMessageText = value; }
		}

		public override string GetNamePrefix()
		{
			return "textArea";
		}

		protected override IEnumerable<System.Type> GetAllowedTypes()
		{
			return allowedTypes;
		}

		public override void CollectTexts(TextOccurrences occurrences)
		{
			base.CollectTexts(occurrences);
			// Both message texts are registered after the inherited texts, so text collection
			// finds them next to the widget's other texts.
			occurrences.AddOccurrence(this, this.counterMessageText);
			occurrences.AddOccurrence(this, this.textTooLongMessageText);
		}

		protected override void WriteWidgetProperties(JsonWriter writer, IExportContext context)
		{
			base.WriteWidgetProperties(writer, context);
			// The limit and its two messages are exported only when DbMaxLength is positive, and
			// each message is read in the export context's language.
			if (DbMaxLength > 0)
			{
				JsonWriterUtil.WriteProperty(writer, "maxLength", DbMaxLength);
				JsonWriterUtil.WriteProperty(writer, "counterMsg", this.counterMessageText.Get(context.LanguageCode));
				JsonWriterUtil.WriteProperty(writer, "textTooLongMsg", this.textTooLongMessageText.Get(context.LanguageCode));
			}
			// Rows are always written, including 0 for a text area that grows.
			JsonWriterUtil.WriteProperty(writer, "rows", NumberOfLines);
		}

		public override string GetHelpPageName() {
			return "Text+Area";
		}

		protected override string GetClientWidgetType()
		{
			return "mxui.widget.TextArea";
		}

	}
}
