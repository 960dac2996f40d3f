/*
 * Describes autocompletion entries and builds them for a context entity. Each entry carries the
 * text to insert, the text to match, its kind and its type information. Options are produced from
 * the entity's attributes and then its associations; a null entity yields none.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.DIContainer;

#nullable enable

namespace Zenranix.Modeler.Microflows.Expressions
{
	public class AutoCompleteOption
	{
		public bool IncludeTypeText { get; }
		
		public IEnumerable<DataType> ParameterTypes { get; set; } = new List<DataType>();

		public AutoCompleteOption()
		{
			var optionProvider = ServiceLocator.ObsoleteResolve<IOptionProvider>();
			// Read once per option from the command-line options resolved through the service
			// locator.
			IncludeTypeText = optionProvider.Options.IsOptionSpecified<EnableAutoCompletionTypesOption>();
		}

		public string? TextToInsert { get; set; }

		public string? TextToMatch { get; set; }

		public AutoCompleteOptionType OptionType { get; set; }

		public DataType ReturnType { get; set; }

		public string TypeText
		{
			get
			{
				// With no parameters this gives, for example, (Boolean); with parameters,
				// (Integer, Decimal) ⇒ (Decimal).
				if (!ParameterTypes.Any())
				{
					return $"({ReturnType})";
				}

				return $"({string.Join(", ", ParameterTypes)}) ⇒ ({ReturnType})";
			}
		}

		public int FirstTextMatchIndex(string completionText)
		{
			// TextToMatch is not null as it set in `AutoCompleteUtils` whenever this is instantiated.
			int matchIndex = TextToMatch!.IndexOf(completionText, System.StringComparison.OrdinalIgnoreCase);
			// The match is ordinal and ignores case. A non-match becomes int.MaxValue, so it
			// compares greater than any real match position.
			return matchIndex != -1 ? matchIndex : int.MaxValue;
		}
	}

	internal static class AutoCompleteUtils
	{
		public static IEnumerable<AutoCompleteOption> ContextObjectOptions(IEntity? contextObject)
		{
			if (contextObject == null)
			{
				yield break;
			}

			// Attributes of hashed-string type are left out of the suggestions.
			foreach (var attribute in contextObject.GetAttributes().Where(a => !(a.Type is HashedStringAttributeType)))
			{
				yield return CreateAttributeOption(attribute);
			}

			foreach (var association in contextObject.GetAssociations())
			{
				yield return CreateAssociationOption(association, contextObject);
			}
		}

		private static AutoCompleteOption CreateAttributeOption(IAttr attribute)
		{
			return new AutoCompleteOption
			{
				TextToInsert = attribute.Name,
				TextToMatch = attribute.Name,
				ReturnType = attribute.Type.GetDataType(),
				OptionType = AutoCompleteOptionType.Attribute
			};
		}

		private static AutoCompleteOption CreateAssociationOption(IAssociation association, IEntity contextObject)
		{
			// The association's container's container name is joined with a dot before the
			// association name, and the result is used for both matching and insertion.
			string associationText = association.Container.Container.Name + "." + association.Name;

			return new AutoCompleteOption
			{
				TextToMatch = associationText,
				TextToInsert = associationText,
				ReturnType = association.GetDataType(contextObject),
				OptionType = AutoCompleteOptionType.Association
			};
		}
	}
}
