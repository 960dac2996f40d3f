using Zenranix.Modeler.Deployment.Web;

namespace Zenranix.Modeler.WebUI.Deployment.Web.Packager
{
    /// <summary>
    /// One JSON message the web client bundler writes on a line of its output: a code (START,
    /// SUCCESS or ERROR) and, for an error, what went wrong.
    /// </summary>
    public class WebClientBundlerResponse
    {
        public string Code { get; set; }

        public ClientBundlerError Payload { get; set; }
    }
}
