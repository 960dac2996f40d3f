/*
 * Plain data holder for a consumed dependency; Uses starts as an empty list that callers fill
 * rather than replace.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Integration.Dependencies
{
    public class ConsumedDependency
    {
        public string Name { get; set; }
        public string Version { get; set; }
        public ServiceType ServiceType { get; set; }
        public string Constant { get; set; }
        public List<PublishedItem> Uses { get; } = new List<PublishedItem>();
    }
}
