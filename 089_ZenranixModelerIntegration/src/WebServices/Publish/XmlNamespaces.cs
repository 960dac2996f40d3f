/*
 * A prefix-to-URI table: AddNamespace sets or replaces a prefix's URI, and the indexer returns it,
 * throwing KeyNotFoundException for a prefix that was never added.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Integration.WebServices.Publish
{
    public class XmlNamespaces
    {
        private readonly Dictionary<string, string> localToUri;

        public XmlNamespaces()
        {
            localToUri = new Dictionary<string, string>();
        }

        public void AddNamespace(string local, string uri)
        {
            localToUri[local] = uri;
        }

        private string GetUri(string local)
        {
            return localToUri[local];
        }

        public string this[string local]
        {
            get { return GetUri(local); }
        }
    }
}
