/*
 * Serves web editor files by pairing a subclass-chosen editor root directory with a relative path
 * built from the request's path segments.
 */
using System.Collections.Immutable;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.WebServer;

namespace Zenranix.Modeler.WebEditors
{
    public abstract class WebEditorsBaseWebHandler : FileSystemWebHandlerBase
    {
        protected abstract string GetWebEditorRoot();

        protected WebEditorsBaseWebHandler(IFileSystem fileSystem, ILogManager logManager) : base(fileSystem, logManager)
        {
        }

        /// <summary>
        /// GetFullPath resolves a relative root against the process's current directory, and this
        /// runs on every access.
        /// </summary>
        private string EditorRootDir => System.IO.Path.GetFullPath(GetWebEditorRoot());

        protected override Option<(string, string)> GetRootDirAndFilePath(string[] pathSegments)
        {
            // Segments {"js","app.js"} become js/app.js on Unix, returned alongside the absolute
            // root.
            return (EditorRootDir, System.IO.Path.Combine(pathSegments));
        }
    }
}
