/*
 * Serves the page editor's static files from the installed editor directory for requests under
 * "/pageEditor/". A request path that resolves outside that directory gets 404 and an error dialog
 * on the GUI thread. A file that is not there gets 404, and any other file is written back as raw
 * bytes without a content type.
 */
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Gui.WebServer;
using System;
using System.IO;
using System.Net;

namespace Zenranix.Modeler.WebUI.Gui.WebPageEditors
{
    [Service]
    public class WebPageEditorWebHandler : IModelerWebServerHandler
    {
        private readonly IGuiThreadExecutor guiThreadExecutor;
        /// <summary>
        /// Resolved once, when the type is first used, to the "modeler\pageEditor" folder under the
        /// install directory.
        /// </summary>
        private static readonly string editorRootDir = Path.GetFullPath(GetWebEditorRoot());

        public WebPageEditorWebHandler(IGuiThreadExecutor guiThreadExecutor)
        {
            this.guiThreadExecutor = guiThreadExecutor;
        }

        public string Prefix
        {
            get { return "/pageEditor/"; }
        }

        public void Handle(HttpListenerRequest request, HttpListenerResponse response)
        {
            var path = request.Url.AbsolutePath.Substring(Prefix.Length);
            // A trailing separator is ensured so a sibling folder that shares the root's name as a
            // prefix does not pass the check.
            var rootDir = editorRootDir.EndsWith(Path.DirectorySeparatorChar.ToString()) ? editorRootDir : editorRootDir + Path.DirectorySeparatorChar;
            var filePath = Path.Combine(editorRootDir, NormalizeDirectorySeparator(path));

            // GetFullPath resolves ".." before the comparison, so "../x" lands outside the root
            // and is rejected.
            if (!Path.GetFullPath(filePath).StartsWith(rootDir, StringComparison.OrdinalIgnoreCase))
            {
                guiThreadExecutor.ExecuteAsync(() => Dialogs.Error("Invalid path request detected: " + filePath));
                response.StatusCode = 404;
                return;
            }

            // Existence is checked on the combined path, and a missing file gives 404 with no
            // dialog.
            if (!File.Exists(filePath))
            {
                response.StatusCode = 404;
                return;
            }

            var contents = File.ReadAllBytes(filePath);
            response.OutputStream.Write(contents, 0, contents.Length);
        }

        private static string GetWebEditorRoot()
        {
            return Path.Combine(Locations.ZenranixInstallDir, @"modeler\pageEditor");
        }

        private static string NormalizeDirectorySeparator(string path)
        {
            return path.Replace("/", Path.DirectorySeparatorChar.ToString());
        }
    }
}
