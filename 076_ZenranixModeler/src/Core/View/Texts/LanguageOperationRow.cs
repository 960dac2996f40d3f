/*
 * Selection row for one text container. On construction it gathers every text occurrence in the
 * container's storage unit, then counts the text items for each language code.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Eto.Drawing;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Texts
{
	public class LanguageOperationRow : SelectionRecord<TextContainer>
	{
		public ReadOnlyDictionary<string, int> Items { get; }
		public ReadOnlyList<TextOccurrence> TextOccurrences { get; }

		public LanguageOperationRow(TextContainer textContainer, Image image) : base(textContainer, textContainer.Name, image)
		{
			TextOccurrences = CollectOccurrences(textContainer);
			Items = CalculateItemCount(TextOccurrences);
		}

		private static ReadOnlyDictionary<string, int> CalculateItemCount(IEnumerable<TextOccurrence> occurrences)
		{
			// Counts items, not occurrences. For example, two occurrences that each hold an "en"
			// and a "de" item give en=2 and de=2. A language with no items is absent from the
			// dictionary rather than mapped to zero.
			return new ReadOnlyDictionary<string, int>(
				occurrences.SelectMany(occurrence => occurrence.Text.Items)
				           .GroupBy(item => item.LanguageCode)
				           .ToDictionary(g => g.Key, g => g.Count())
			);
		}

		private static ReadOnlyList<TextOccurrence> CollectOccurrences(TextContainer textContainer)
		{
			// A new store is made for each row, so rows never share collected occurrences.
			var store = new TextOccurrences(null);
			TextProviderUtil.CollectTexts(textContainer.Unit, store);
			return store.Occurrences;
		}
	}
}
