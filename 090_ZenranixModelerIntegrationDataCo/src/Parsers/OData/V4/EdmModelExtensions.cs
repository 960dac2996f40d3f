/*
 * Reads an element's description and long description annotations from the model.
 */
using Zenranix.Common;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Microsoft.OData.Edm;
using Microsoft.OData.Edm.Vocabularies;

namespace Zenranix.Modeler.Integration.DataContract.Parsers.OData.V4
{
	public static class EdmModelExtensions
	{
		[CanBeNull]
		internal static ElementDocumentation GetDocumentation([NotNull] this IEdmModel model, [NotNull] IEdmElement element)
		{
			var vocabularyAnnotatable = element as IEdmVocabularyAnnotatable;
			if (vocabularyAnnotatable == null)
			{
				return null;
			}
			string description = model.GetDescriptionAnnotation(vocabularyAnnotatable);
			string longDescription = model.GetLongDescriptionAnnotation(vocabularyAnnotatable);
			// Null when the element cannot carry annotations or has neither annotation; with only
			// one, the other is passed as null.
			if (description == null && longDescription == null)
			{
				return null;
			}
			return new ElementDocumentation(description, longDescription);
		}
	}
}
