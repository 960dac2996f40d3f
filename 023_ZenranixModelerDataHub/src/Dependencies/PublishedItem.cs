/*
 * One item a consumed dependency uses: its kind, name, entity set and namespace.
 */
namespace Zenranix.Modeler.DataHub.Dependencies
{
    public class PublishedItem
    {
        public PublishedItemType Type { get; set; }

        public string Name { get; set; }

        public string EntitySet { get; set; }

        public string Namespace { get; set; }

    }
}
