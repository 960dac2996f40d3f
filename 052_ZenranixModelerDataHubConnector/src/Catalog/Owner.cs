/*
 * The name and email of an application's business or technical owner.
 */
namespace Zenranix.Modeler.DataHubConnector.Catalog
{
    public class Owner
    {
        public string Name { get; set; }
        public string Email { get; set; }
    }
}
