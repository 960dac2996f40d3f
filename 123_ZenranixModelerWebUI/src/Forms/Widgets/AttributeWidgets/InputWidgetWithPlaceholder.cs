/*
 * Base for input widgets with translatable placeholder text. The placeholder is a Text owned by
 * the widget. The Placeholder property edits its current-language value through the undo manager,
 * CollectTexts registers it as a text occurrence, and export writes it in the export language.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Newtonsoft.Json;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets
{
	[ModelClass("Forms", "InputWidgetWithPlaceholder")]
	public abstract class InputWidgetWithPlaceholder : InputWidget
	{
		private Text placeholderText;

		protected InputWidgetWithPlaceholder(IWidgetContainer container)
			: base(container)
		{
			// Each widget starts with an empty placeholder that has an en_US entry.
			placeholderText = new Text(this, "en_US", "");
		}

		public string Placeholder
		{
			get { return PlaceholderText.CurrentText; }
			// The change is recorded under the property name caption, not placeholder.
			set { UndoManager.PropDo(this, "caption", delegate { PlaceholderText.CurrentText = value; }); }
		}

		[ModelProperty("Placeholder")]
		public Text PlaceholderText
		{
			get { return placeholderText; }
			internal set { placeholderText = value; }
		}

		public override void CollectTexts(TextOccurrences occurrences)
		{
			base.CollectTexts(occurrences);
			occurrences.AddOccurrence(this, PlaceholderText);
		}

		protected override void WriteWidgetProperties(JsonWriter writer, IExportContext context)
		{
			base.WriteWidgetProperties(writer, context);
			// The placeholder is written after the base properties, in the language of the export
			// context.
			writer.WriteProperty("placeholder", PlaceholderText.Get(context.LanguageCode));
		}
	}
}
