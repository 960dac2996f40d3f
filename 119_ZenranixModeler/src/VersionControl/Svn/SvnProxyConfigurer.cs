/*
 * Writes HTTP proxy settings into the given SvnClient's runtime configuration, under the global
 * section of the servers settings that Subversion consults.
 */
using SharpSvn;
using System.Globalization;

namespace Zenranix.Modeler.VersionControl.Svn
{
	public class SvnProxyConfigurer : IProxyConfigurer
	{
		private readonly SvnClient svnClient;

		public SvnProxyConfigurer(SvnClient svnClient)
		{
			this.svnClient = svnClient;
		}

		public void SetProxy(string host, int port)
		{
			this.SetGlobalField("http-proxy-host", host);
			// The invariant culture keeps the port as plain digits, so 8080 is written as "8080"
			// whatever the user's locale.
			this.SetGlobalField("http-proxy-port", port.ToString(CultureInfo.InvariantCulture));
		}

		public void SetCredentials(string userName, string password)
		{
			this.SetGlobalField("http-proxy-username", userName);
			this.SetGlobalField("http-proxy-password", password);
		}

		private void SetGlobalField(string fieldName, string fieldValue)
		{
			// Each value goes into the servers configuration's global section under the given
			// option name.
			this.svnClient.Configuration.SetOption("servers", "global", fieldName, fieldValue);
		}
	}
}
