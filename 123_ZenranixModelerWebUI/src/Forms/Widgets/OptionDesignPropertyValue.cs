/*
 * Holds one option string for a design property; reads and writes of Option pass through an
 * undo-aware field, and its description is that same text.
 */
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
namespace Zenranix.Modeler.WebUI.Forms.Widgets
{
	[ModelClass("Forms", "OptionDesignPropertyValue", SdkName = "Pages$OptionDesignPropertyValue")]
	public sealed class OptionDesignPropertyValue : AbstractDesignPropertyValue
	{
		public const string DEFAULT_OPTION = "";
		private readonly UndoAware<string> _option;
		/// <summary>
		/// Wraps the raw option text as non-translated, so an empty option gives an empty
		/// description.
		/// </summary>
		public override LocalizableString GetCustomDescription(DescriptionType descriptionType) => Localizations.NotI18n(Option);
		public override string GetCaption() => "Option";
		public OptionDesignPropertyValue(DesignPropertyValue container) : base(container)
		{
			_option = new UndoAware<string>(this, "", false);
		}

		[ModelProperty("Option", RetentionType.Preserve, SdkName = "option")]
		public string Option
		{
			get => _option.Value;
			set => _option.Value = value;
		}
	}
}
