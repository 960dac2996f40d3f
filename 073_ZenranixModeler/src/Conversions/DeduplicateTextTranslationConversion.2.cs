/*
 * One-time project conversion that removes duplicate translations. For every Text, the first
 * translation seen for each language code is kept, and each later one with the same code is
 * deleted.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Texts;

namespace Zenranix.Modeler.Conversions
{
	public class DeduplicateTextTranslationConversion : OneTimeConversionBase
	{
		public override string Name => "DeduplicateDependentGuidObjectConversion";

		public override void Convert(IProject project)
		{
			var texts = project.GetAllStorageObjects<Text>();
			foreach (var text in texts)
			{
				{
					var uniqueLanguageCodes = new HashSet<string>();
					// Iterates over a ToList copy, because deleting from Items while enumerating
					// it directly would change the collection being walked.
					foreach (var translation in text.Items.ToList())
					{
						if (!uniqueLanguageCodes.Add(translation.LanguageCode))
						{
							text.UnsafeDeleteTranslation(translation);
						}
					}
				}
			}
		}
	}
}
