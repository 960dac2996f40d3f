/*
 * Serves static files for the web editors from the modeler/webEditors folder under the install
 * directory, for request paths starting with /webEditors/. The rest of the path is mapped onto
 * that folder. A path that resolves outside the folder gets a 404, and an error dialog is queued
 * on the GUI thread. A file that is found is written with a content type looked up from its
 * extension, and a missing file gets a 404.
 */
using System;
using System.IO;
using System.Net;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebServer;
using MimeTypes;

namespace Zenranix.Modeler.WebEditors
{
    [Service]
    public class WebEditorsWebHandler : IModelerWebServerHandler
    {
        /// <summary>
        /// Resolved once to an absolute path, so the prefix check in Handle compares against a
        /// normalized root.
        /// </summary>
        private static readonly string editorRootDir = Path.GetFullPath(GetWebEditorRoot());

        private readonly IGuiThreadExecutor guiThreadExecutor;

        public WebEditorsWebHandler(IGuiThreadExecutor guiThreadExecutor)
        {
            this.guiThreadExecutor = guiThreadExecutor;
        }

        public string Prefix
        {
            get { return "/webEditors/"; }
        }

        public System.Threading.Tasks.Task HandleAsync(HttpListenerRequest request, HttpListenerResponse response, System.Threading.CancellationToken ct = default)
        {
            Handle(request, response);
            // The work is done synchronously, so the returned task is already complete.
            return System.Threading.Tasks.Task.CompletedTask;
        }

        public void Handle(HttpListenerRequest request, HttpListenerResponse response)
        {
            // Strips the prefix, so /webEditors/js/app.js becomes js/app.js.
            var file = request.Url.AbsolutePath.Substring(Prefix.Length);

            var dirName = editorRootDir;
            var filePath = Path.Combine(editorRootDir, NormalizeDirectorySeparator(file));

            var fullFilePath = Path.GetFullPath(filePath);
            // GetFullPath collapses ".." segments first. A request for ../other.txt therefore
            // resolves to the root's parent folder and fails this check.
            if (!fullFilePath.StartsWith(dirName))
            {
                guiThreadExecutor.ExecuteAsync(() =>
                {
                    Dialogs.Error("Invalid path request detected: " + filePath);
                });
                response.StatusCode = (int) HttpStatusCode.NotFound;
                return;
            }

            if (!File.Exists(filePath))
            {
                response.StatusCode = (int) HttpStatusCode.NotFound;
                return;
            }

            var content = File.ReadAllBytes(filePath);
            var mimeType = MimeTypeMap.GetMimeType(Path.GetExtension(filePath));
            response.ContentType = mimeType;
            response.OutputStream.Write(content, 0, content.Length);
        }

        private static string GetWebEditorRoot()
        {
            return Path.Combine(Locations.ZenranixInstallDir, "modeler", "webEditors");
        }

        private static string NormalizeDirectorySeparator(string path)
        {
            // Both slash kinds become the platform separator, so Path.Combine and GetFullPath see
            // a single form.
            return path.Replace("/", Path.DirectorySeparatorChar.ToString()).Replace("\\", Path.DirectorySeparatorChar.ToString());
        }
    }
}
