/*
 * An app known by its id and name, with a list of metadata tags added from inside the assembly.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.AppStoreConnector.Proxies
{
    public partial class MxApp
    {
        public MxApp(string appId, string name)
        {
            AppId = appId;
            Name = name;
            // Starts empty, so Metadata is never null.
            Metadata = new List<KeyValuePair<string, string>>();
        }

        public string AppId { get; }
        public string Name { get; }
        public List<KeyValuePair<string, string>> Metadata { get; }

        /// <summary>
        /// Appends the pair in call order; a repeated tag name is kept as a second entry.
        /// </summary>
        internal void AddMetadata(string tagName, string tagValue)
        {
            Metadata.Add(new KeyValuePair<string,string>(tagName, tagValue));
        }
    }
}
