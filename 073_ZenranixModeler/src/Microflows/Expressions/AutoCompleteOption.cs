/*
 * Holds one auto-complete entry: the text to insert, the text matched against what was typed, its
 * kind and its type. It turns that entry into a view model with an icon and an optional type
 * caption. Whether the caption shows is fixed when the option is built, from an option resolved
 * through the service locator, but variables always show it. FirstTextMatchIndex gives the rank
 * used to order entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.TextEditor;

namespace Zenranix.Modeler.Microflows.Expressions
{
	public class AutoCompleteOption
	{
		/// <summary>
		/// Read once in the constructor; it is true when EnableAutoCompletionTypesOption was
		/// specified.
		/// </summary>
		private readonly bool includeTypeText;

		public IEnumerable<DataType> ParameterTypes { get; set; } = new List<DataType>();

		public AutoCompleteOption()
		{
			IOptionProvider optionProvider = ServiceLocator.Resolve<IOptionProvider>();
			includeTypeText = optionProvider.Options.IsOptionSpecified<EnableAutoCompletionTypesOption>();
		}

		public string TextToInsert { get; set; }
		public string TextToMatch { get; set; }

		public AutoCompleteOptionType OptionType { get; set; }

		public DataType ReturnType { get; set; }

		public AutoCompleteViewModel ToViewModel
		{
			get
			{
				// Variables show their type even when type captions are switched off.
				bool showType = includeTypeText || OptionType == AutoCompleteOptionType.Variable;
				// Falls back to the match text when no insert text is set.
				return new AutoCompleteViewModel(TextToInsert ?? TextToMatch, TextToMatch,
					GetImageForType(OptionType),
					showType ? TypeText : "");
			}
		}

		private string TypeText
		{
			get
			{
				// For example, parameter types A and B with return type R give "(A, B) ⇒ (R)";
				// with no parameters the caption is just "(R)".
				return ParameterTypes.Any()
					? $"({string.Join(", ", ParameterTypes)}) ⇒ ({ReturnType})"
					: $"({ReturnType})";
			}
		}

		public int FirstTextMatchIndex(string completionText)
		{
			// Case-insensitive position of the typed text in the match text, so a lower number
			// ranks first; for example "str" in "toString" gives 2.
			int idx = TextToMatch.IndexOf(completionText, StringComparison.OrdinalIgnoreCase);
			// Non-matches get ranked last
			return idx == -1 ? int.MaxValue : idx;
		}

		private static System.Drawing.Image GetImageForType(AutoCompleteOptionType optionType)
		{
			switch (optionType)
			{
				case AutoCompleteOptionType.Function:
					return Icons.Function;
				case AutoCompleteOptionType.Operator:
					return Icons.Function;
				case AutoCompleteOptionType.Enum:
					return Icons.BulletBlue;
				case AutoCompleteOptionType.EnumValue:
					return Icons.BulletBlue;
				case AutoCompleteOptionType.Entity:
					return Icons.Entity;
				case AutoCompleteOptionType.Entities:
					return Icons.Entities;
				case AutoCompleteOptionType.Constant:
					return Icons.Constant;
				case AutoCompleteOptionType.Variable:
					return Icons.BulletOrange;
				case AutoCompleteOptionType.RuntimeToken:
					return Icons.Server;
				case AutoCompleteOptionType.Association:
					return Icons.Association;
				case AutoCompleteOptionType.Attribute:
					return Icons.Attribute;
				case AutoCompleteOptionType.Empty:
					return null;
				case AutoCompleteOptionType.Unknown:
					return null;
				// Empty and Unknown get no icon; any value not listed throws.
				default:
					throw new ArgumentOutOfRangeException(nameof(optionType), optionType, null);
			}
		}
	}
}
