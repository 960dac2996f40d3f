/*
 * Serves resources embedded in the assembly of the concrete handler subclass. The part of the
 * request path after Prefix becomes the resource name, which the resource manager looks up in that
 * assembly. A found resource is copied into the response with a MIME type chosen from its file
 * extension, and a missing one gives 404.
 */
namespace Zenranix.Modeler.WebServer
{
    using Zenranix.Modeler.Utility.Resources;
    using System.IO;
    using System.Net;
    using System.Reflection;
    using System.Threading;
    using System.Threading.Tasks;

    public abstract class AssemblyResourceWebServerHandler : IModelerWebServerHandler
    {
        private readonly IResourceManager resourceManager;

        protected AssemblyResourceWebServerHandler(IResourceManager resourceManager)
        {
            this.resourceManager = resourceManager;
        }

        public abstract string Prefix { get; }

        public Task HandleAsync(HttpListenerRequest request, HttpListenerResponse response, CancellationToken ct = default)
        {
            var handlerType = GetType();
            // GetType() returns the runtime subclass, so resources are looked up in the derived
            // handler's assembly, not in this base class's.
            var handlerAssembly = handlerType.Assembly;

            // Assumes the path begins with Prefix: with Prefix "/res/" the path "/res/app.js"
            // gives "app.js", while a path shorter than Prefix makes Substring throw.
            var resourceName = request.Url.AbsolutePath.Substring(Prefix.Length);
            var stream = resourceManager.GetResourceStreamByName(resourceName, handlerAssembly);

            if (stream == null)
            {
                response.StatusCode = (int)HttpStatusCode.NotFound;
                return Task.CompletedTask;
            }

            response.ContentType = global::MimeTypes.MimeTypeMap.GetMimeType(Path.GetExtension(resourceName));
            stream.CopyTo(response.OutputStream);
            return Task.CompletedTask;
        }
    }
}
