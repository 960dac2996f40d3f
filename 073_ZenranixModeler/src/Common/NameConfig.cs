/*
 * Settings for name validation, offered as shared presets. The setters are private, so outside
 * code can only pick a preset or call the public constructor, which gives the same values as
 * Strict.
 */
namespace Zenranix.Modeler.Common
{
	public sealed class NameConfig
	{
		public static NameConfig Strict { get; } = new NameConfig();
		public static NameConfig StrictMaxLength255 { get; } = new NameConfig { MaxLength = 255 };
		public static NameConfig AllowEverythingConfig { get; } = new NameConfig { AllowEverything = true };
		public static NameConfig AllowEmptyConfig { get; } = new NameConfig { AllowEmpty = true };
		public static NameConfig JavaScriptStrict { get; } = new NameConfig { AllowJavaScriptReservedWords = false };
		public static NameConfig AllowReservedWordsConfig { get; } = new NameConfig { AllowJavaAndZenranixReservedWords = true };
		public static NameConfig AllowReservedWordsNoReservedVariableNamesConfig { get; } = new NameConfig { AllowJavaAndZenranixReservedWords = true, AllowReservedVariableNames = false };
		public static NameConfig AllowReservedMaxLength255Config { get; } = new NameConfig { AllowJavaAndZenranixReservedWords = true, MaxLength = 255 };
		public static NameConfig StyleSheetSelector { get; } = new NameConfig { OnlyCheckStylesheetNaming = true };

		/// <summary>
		/// MaxLength is 0 in every preset except StrictMaxLength255 and
		/// AllowReservedMaxLength255Config, which set it to 255.
		/// </summary>
		internal int MaxLength { get; private set; }
		internal bool OnlyCheckStylesheetNaming { get; private set; }
		internal bool AllowJavaAndZenranixReservedWords { get; private set; }
		internal bool AllowEmpty { get; private set; }
		internal bool AllowEverything { get; private set; }
		internal bool AllowSpaces { get; private set; }
		/// <summary>
		/// These two flags default to true, so Strict allows JavaScript reserved words and reserved
		/// variable names. JavaScriptStrict and AllowReservedWordsNoReservedVariableNamesConfig
		/// each turn one of them off.
		/// </summary>
		internal bool AllowJavaScriptReservedWords { get; private set; } = true;
		internal bool AllowReservedVariableNames { get; private set; } = true;

		public NameConfig()
		{}
	}
}
