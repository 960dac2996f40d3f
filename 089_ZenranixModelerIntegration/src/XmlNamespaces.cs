/*
 * Maps local names to namespace URIs; AddNamespace overwrites an existing key, and the indexer
 * throws KeyNotFoundException for an unknown key.
 */
using System.Collections.Generic;
namespace Zenranix.Modeler.Integration
{
	public class XmlNamespaces
	{
		private readonly IDictionary<string, string> localToUri;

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
