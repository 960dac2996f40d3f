/*
 * Data shapes for one dependencies.json service entry and its contracts, turned into JSON by
 * JObject.FromObject with property names used verbatim as keys.
 */
namespace Zenranix.BusinessEvents.ZenranixBuildExtension.DependenciesJson
{
    public class ServiceModelDependenciesJson
    {
        public string name { get; set; }
        public string version { get; set; }
        public string serviceType { get; set; }
        public List<Contract> contracts { get; set; }
    }

    public class Contract
    {
        public string type { get; set; }
        public string value { get; set; }
    }
}
