/*
 * Downloads a model share package over HTTP with WebClient and returns the whole response body in
 * memory. The request asks for binary content and names the modeler version in the User-Agent
 * header.
 */
using System.Net;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Sharing.Import
{
	[Service]
	internal class ModelShareDownloader : IModelShareDownloader
	{
		public ModelShareDownloader(ISignInManager signInManager, IModelerVersionProvider modelerVersionProvider)
		{
			this.signInManager = signInManager;
			this.modelerVersionProvider = modelerVersionProvider;
		}

		public byte[] DownloadPackage(string url)
		{
			using (WebClient webClient = new WebClient())
			{
				webClient.Headers.Add(HttpRequestHeader.Accept, "application/octet-stream");
				webClient.Headers.Add(HttpRequestHeader.UserAgent, this.modelerVersionProvider.GetModelerUserAgent());
				// The Mxid header is added only for a signed-in user; its value is the retrieved
				// user name, or the default when none is available.
				if (this.signInManager.IsUserSignedIn)
				{
					webClient.Headers.Add("Mxid", this.signInManager.RetrieveUserName().ValueOrDefault());
				}
				// On network or HTTP failure this throws WebException, which
				// SharedDocumentImporter catches and converts.
				return webClient.DownloadData(url);
			}
		}

		private readonly ISignInManager signInManager;

		private readonly IModelerVersionProvider modelerVersionProvider;
	}
}
