/*
 * Keeps share URLs in memory for the lifetime of the instance. AddUrl returns true the first time
 * it sees a URL and false for any repeat.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Sharing.Export
{
	[Service]
	internal class ModelShareUrlManager : IModelShareUrlManager
	{
		private readonly HashSet<string> seenUrls;

		public ModelShareUrlManager()
		{
			this.seenUrls = new HashSet<string>();
		}

		public bool AddUrl(string url)
		{
			return this.seenUrls.Add(url);
		}
	}
}
