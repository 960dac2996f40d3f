/*
 * Serves the webeditor scheme for the embedded browser. Requests under the API prefix are answered
 * from the open project's storage, and any other name is read as a file below the install
 * directory's page editor folder. A missing file yields an empty stream, while an unknown API path
 * yields null. The project is taken from the project manager at request time.
 */
using System;
using System.IO;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.WebView;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.WebUI.Util;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.WebPageEditors {
    [Service]
    internal class WebPageEditorSchemeHandler : ICefSchemeHandler {
        private readonly IGuiThreadExecutor guiThreadExecutor;
        private readonly IProjectManager projectManager;

        public WebPageEditorSchemeHandler(
            [NotNull] IGuiThreadExecutor guiThreadExecutor,
            [NotNull] IProjectManager projectManager
        ) {
            this.guiThreadExecutor = guiThreadExecutor ?? throw new ArgumentNullException(nameof(guiThreadExecutor));
            this.projectManager = projectManager ?? throw new ArgumentNullException(nameof(projectManager));
        }

        public string SchemeName => "webeditor";

        public Stream GetResourceByName(string name) {
            // Names arrive with a domain/ prefix, which is stripped first so API and file paths
            // are matched without it.
            name = StringUtil.RemovePrefix(name, "domain/");

            if (name.StartsWith(API_PREFIX)) {
                return HandleApiRequest(name.Substring(API_PREFIX.Length));
            }

            var rootDirFullPath = editorRootDir;
            var filePath = Path.Combine(editorRootDir, NormalizeDirectorySeparator(name));
            // Resolving the full path removes ".." segments before the prefix check. A name such
            // as "../x" therefore lands outside the root, raises an error dialog on the GUI thread
            // and gets an empty stream.
            if (!Path.GetFullPath(filePath).StartsWith(rootDirFullPath)) {
                guiThreadExecutor.ExecuteAsync(() =>
                    Dialogs.Error($"Invalid path request detected: {filePath}")
                );
                return new MemoryStream();
            }

            if (!File.Exists(filePath)) return new MemoryStream();
            return File.OpenRead(filePath);
        }

        private const string API_PREFIX = "api/v1/wc/workingCopyId/";
        private Stream HandleApiRequest(string apiPath) {
            if (apiPath.StartsWith("units/")) {
                var project = projectManager.Project.ThrowIfNull();
                // Example: "units/abc/blobs/def/contents" splits into [abc, blobs, def, contents],
                // and the unit whose ID lower-cases to abc is required; First throws if there is
                // none.
                var pathParts = apiPath.Substring("units/".Length).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                var unitId = pathParts[0];
                var unit = project.GetAllStorageObjects<IStorageUnit>().First(su => su.ID.ToLowerString() == unitId.ToLowerInvariant());

                if (pathParts.Length == 4 && pathParts[1] == "blobs") {
                    var blob = unit.GetAllStorageObjects<IStorageObject>().FirstOrDefault(obj => obj.ID.ToLowerString() == pathParts[2].ToLowerInvariant());
                    if (blob == null) return null;

                    var property = pathParts[3].ToLowerInvariant();
                    // The property name is matched case-insensitively among the built-in current
                    // properties of the blob's cached type. Only a byte[] value becomes a stream;
                    // any other value falls through to null.
                    var cachedProperty = Database.TypeCache.FindCachedType(blob.GetType())
                        .GetProperties(StoragePropertyType.BuiltIn, StorageMoment.Current, true)
                        .FirstOrDefault(cachedProp => cachedProp.Property.Name.ToLowerInvariant() == property);
                    if (cachedProperty == null) return null;
                    if (cachedProperty.Property.GetValue(blob) is byte[] data)
                        return new MemoryStream(data);
                }
            }

            return null;
        }

        /// <summary>
        /// Computed once per process from the install directory and stored as a full path so it can
        /// be compared with Path.GetFullPath results.
        /// </summary>
        private static readonly string editorRootDir = Path.GetFullPath(GetWebEditorRoot());
        private static string GetWebEditorRoot() =>
            Path.Combine(Locations.ZenranixInstallDir, @"modeler\pageEditor");

        private static string NormalizeDirectorySeparator(string path) =>
            path.Replace("/", Path.DirectorySeparatorChar.ToString());
    }
}
