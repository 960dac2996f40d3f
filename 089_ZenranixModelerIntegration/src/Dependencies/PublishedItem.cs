/*
 * Plain data holder naming one published item by type, name, entity set and namespace.
 */
namespace Zenranix.Modeler.Integration.Dependencies
{
    public class PublishedItem
    {
        public PublishedItemType Type { get; set; }
        public string Name { get; set; }
        public string EntitySet { get; set; }
        public string Namespace { get; set; }
    }
}
