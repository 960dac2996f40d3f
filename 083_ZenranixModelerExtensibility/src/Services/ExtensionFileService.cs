using System.IO;
using System.Linq;
using Zenranix.StudioPro.ExtensionsAPI.Services;

namespace Zenranix.Modeler.Extensibility.Services
{
    /// <summary>
    /// Resolves paths in the folder one extension is loaded from; each .NET extension gets its own
    /// (the C# registry hands it to the extension's composition).
    /// </summary>
    public class ExtensionFileService : IExtensionFileService
    {
        private readonly string extensionDirectory;

        public ExtensionFileService(string extensionDirectory)
        {
            this.extensionDirectory = extensionDirectory;
        }

        public string ResolvePath(params string[] pathSegments)
        {
            return Path.Combine(new[] { extensionDirectory }.Concat(pathSegments).ToArray());
        }
    }
}
