/*
 * Represents an association end published as a navigation property. Create accepts only
 * association ends whose document is a PublishedODataService with PublishAssociations on, and
 * returns None for every other member. IsUpdatable follows the association end's writability.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
    internal class MetadataNavigationProperty
    {
        private readonly PublishedAssociationEnd associationEnd;

        public MetadataNavigationProperty(PublishedAssociationEnd associationEnd)
        {
            this.associationEnd = associationEnd;
        }

        public string ExposedName => associationEnd.ExposedName;
        public bool IsUpdatable => associationEnd.GetIsWritable();

        public static Option<MetadataNavigationProperty> Create(PublishedMember publishedMember)
        {
            if (publishedMember is PublishedAssociationEnd associationEnd &&
                associationEnd.GetDocument() is PublishedODataService publishedODataService &&
                publishedODataService.PublishAssociations
)
            {
                return Option.From(new MetadataNavigationProperty(associationEnd));
            }

            return Option.None;
        }
    }
}
