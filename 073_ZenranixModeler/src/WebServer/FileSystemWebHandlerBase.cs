/*
 * Serves files from a root directory that the subclass chooses per request. HandleAsync sends GET
 * through HandleFileRequest and answers other methods with 405. HandleFileRequest splits the path
 * into segments and asks GetRootDirAndFilePath for a root and a relative path. It resolves the
 * full path, logs and returns 404 for anything outside the root, and otherwise runs the given
 * action on the file. Subclasses can pass WriteFileToDisk or DeleteFileFromDisk as that action.
 * They should also override GetAllowedMethods so the Allow header matches.
 */
namespace Zenranix.Modeler.WebServer
{
    using global::MimeTypes;
    using Zenranix.Common;
    using Zenranix.Modeler.Utility;
    using Zenranix.Modeler.Utility.Logging;
    using System;
    using System.IO;
    using System.Net;
    using System.Threading;
    using System.Threading.Tasks;

    public abstract class FileSystemWebHandlerBase : BaseModelerWebServerHandler
    {
        private IFileSystem fileSystem;
        private readonly ILogger logger;

        protected FileSystemWebHandlerBase(IFileSystem fileSystem, ILogManager logManager)
        {
            this.fileSystem = fileSystem;
            logger = logManager.GetCurrentClassLogger();
        }

        /// <summary>
        /// Returning no value yields 404. rootDir is compared against a full path, so it must
        /// itself be in full form or every request is refused.
        /// </summary>
        protected abstract Option<(string rootDir, string filePath)> GetRootDirAndFilePath(string[] pathSegments);

        /// <summary>
        /// Only feeds the Allow header of 405 responses; the method dispatch itself is in
        /// HandleAsync.
        /// </summary>
        protected virtual string[] GetAllowedMethods()
        {
            return ["GET"];
        }

        public override Task HandleAsync(HttpListenerRequest request, HttpListenerResponse response, CancellationToken ct = default)
        {
            return request.HttpMethod switch
            {
                "GET" => HandleFileRequest(request, response, ct, ServeFileFromDisk),
                _ => MethodNotAllowed(response, GetAllowedMethods()),
            };
        }

        protected Task HandleFileRequest(
            HttpListenerRequest request,
            HttpListenerResponse response,
            CancellationToken ct,
            Func<string, HttpListenerRequest, HttpListenerResponse, CancellationToken, Task> performActionOnFilePath)
        {
            var pathSegments = GetSegments(request);
            var rootDirAndPathOption = GetRootDirAndFilePath(pathSegments);

            // Matches only an option that holds a value, binding the (rootDir, filePath) tuple in
            // the same step.
            if (rootDirAndPathOption is not { HasValue: true, Value: var rootDirAndFilePath })
            {
                return NotFound(response);
            }

            var (rootDir, filePath) = rootDirAndFilePath;

            // make sure the file located at the request's URL, when interpreted relative
            // to the base directory, resides within the base directory (i.e. to avoid
            // path traversal attacks: https://owasp.org/www-community/attacks/Path_Traversal)
            var combinedPath = Path.GetFullPath(Path.Combine(rootDir, NormalizeDirectorySeparator(filePath)));
            // The trailing separator stops a prefix match on a sibling folder: root "/data/site"
            // must not admit "/data/site2/x", which would pass a plain StartsWith on "/data/site".
            var rootDirWithSeparator = rootDir.EndsWith(Path.DirectorySeparatorChar.ToString()) || rootDir.EndsWith(Path.AltDirectorySeparatorChar.ToString()) ? rootDir : rootDir + Path.DirectorySeparatorChar;

            if (!combinedPath.StartsWith(rootDirWithSeparator))
            {
                logger.Error($"Invalid path request detected: request path '{request.Url?.AbsolutePath[Prefix.Length..]}' results in file path '{combinedPath}', which does not reside in root directory '{rootDir}'");
                return NotFound(response);
            }

            var filePathToServe = combinedPath;

            // The action always receives the resolved full path, never the raw relative one.
            return performActionOnFilePath(filePathToServe, request, response, ct);
        }

        private async Task ServeFileFromDisk(
            string filePath,
            HttpListenerRequest request,
            HttpListenerResponse response,
            CancellationToken ct = default)
        {
            // The content type is set before the copy starts, while headers can still change.
            var mimetype = MimeTypeMap.GetMimeType(Path.GetExtension(filePath));
            response.ContentType = mimetype;

            // A missing file or folder becomes 404; opening fails before any byte is written, so
            // the status can still change. Other exceptions propagate.
            try
            {
                using var fileStream = fileSystem.OpenFileForReading(filePath);
                await fileStream.CopyToAsync(response.OutputStream, 81920, ct);
            }
            catch (DirectoryNotFoundException)
            {
                await NotFound(response);
            }
            catch (FileNotFoundException)
            {
                await NotFound(response);
            }
        }

        protected async Task WriteFileToDisk(
            string filePath,
            HttpListenerRequest request,
            HttpListenerResponse response,
            CancellationToken ct)
        {
            // Creates the parent folder first so uploads into new subfolders work. The request
            // body is then streamed into a new file and 204 is returned.
            fileSystem.CreateDirectory(Path.GetDirectoryName(filePath));
            using var fileStream = fileSystem.OpenNewFileForWriting(filePath);
            await request.InputStream.CopyToAsync(fileStream, 81920, ct);
            await NoContent(response);
        }

        protected Task DeleteFileFromDisk(
            string filePath,
            HttpListenerRequest request,
            HttpListenerResponse response,
            CancellationToken ct)
        {
            // Deletes the file and answers 204; what happens for a file that does not exist
            // depends on IFileSystem.DeleteFile.
            fileSystem.DeleteFile(filePath);
            return NoContent(response);
        }

        /// <summary>
        /// Both slash forms become the platform separator, e.g. "a\\b/c" becomes "a/b/c" on Unix.
        /// </summary>
        protected static string NormalizeDirectorySeparator(string path)
        {
            return path
                .Replace('/', Path.DirectorySeparatorChar)
                .Replace('\\', Path.DirectorySeparatorChar);
        }
    }
}
