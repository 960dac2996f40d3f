/*
 * Builds a non-flags EDM enumeration type from a published enumeration. Members are numbered by
 * their position in Values. Description annotations are collected for the enumeration and for each
 * value.
 */
using System.Collections.Generic;
using Microsoft.OData.Edm;
using Microsoft.OData.Edm.Vocabularies;
using Microsoft.OData.Edm.Vocabularies.Community.V1;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
	internal class ODataEnumeration
	{
		private readonly PublishedEnumeration publishedEnumeration;

		public ODataEnumeration (PublishedEnumeration publishedEnumeration)
		{
			this.publishedEnumeration = publishedEnumeration;
		}

		public Zenranix.Modeler.Enumerations.EnumerationIdentifier EnumerationId {
			get { return publishedEnumeration.EnumerationId; }
		}

		public Annotated<EdmEnumType> CreateEdmEnumType ()
		{
			// The false argument makes this an ordinary enumeration rather than a flags one.
			var edmEnumType = new EdmEnumType (
				publishedEnumeration.Container.NamespaceName,
				publishedEnumeration.ExposedName,
				false);

			var annotations = new List<IEdmVocabularyAnnotation>(publishedEnumeration.CreateDescriptionAnnotations(edmEnumType));

			for (var i = 0; i < publishedEnumeration.Values.Count; i++) {
				var publishedEnumerationValue = publishedEnumeration.Values [i];
				// A member's value is its index, so the third value gets 2, and reordering Values
				// renumbers the members.
				var edmEnumMember = edmEnumType.AddMember (publishedEnumerationValue.ExposedName, new EdmEnumMemberValue (i));

				annotations.AddRange(publishedEnumerationValue.CreateDescriptionAnnotations(edmEnumMember));
			}

			return new Annotated<EdmEnumType>(edmEnumType, annotations);
		}
	}
}
