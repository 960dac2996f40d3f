/*
 * Base for web server handlers that serve embedded resources, looked up by the part of the request
 * path left after the handler's prefix. It answers 404 when no resource has that name.
 */
using Zenranix.Modeler.Utility;
using MimeTypes;
using System.Net;
using System.IO;
using System.Reflection;

namespace Zenranix.Modeler.WebServer
{
    public abstract class AssemblyResourceWebServerHandler : IModelerWebServerHandler
    {
        public abstract string Prefix { get; }
        private readonly IResourceManager resourceManager;

        protected AssemblyResourceWebServerHandler(IResourceManager resourceManager)
        {
            this.resourceManager = resourceManager;
        }

        public void Handle(HttpListenerRequest request, HttpListenerResponse response)
        {
            // GetType() gives the runtime subclass, so resources come from the assembly that
            // defines the subclass, not from this base class.
            Assembly assembly = GetType().Assembly;
            // For Prefix "/docs" and path "/docs/app.css", name is "/app.css", and its extension
            // picks the MIME type below.
            string name = request.Url.AbsolutePath.Substring(Prefix.Length);
            Stream resourceStream = resourceManager.GetResourceStreamByName(name, assembly);
            if (resourceStream == null)
            {
                response.StatusCode = 404;
            }
            else
            {
                response.ContentType = MimeTypeMap.GetMimeType(Path.GetExtension(name));
                resourceStream.CopyTo(response.OutputStream);
            }
        }
    }
}
