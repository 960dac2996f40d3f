using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Extensibility.Manifest
{
    /// <summary>
    /// Reads an extension folder's manifest.json: a JSON object whose "type" names the extension type
    /// ("CSharp" or "Web", in any case). A manifest of another type is left to the parser of that
    /// type; one that can't be read, names no known type or lacks what its type needs is invalid.
    /// </summary>
    public abstract class ManifestParser : IManifestParser
    {
        private const string TYPE_PROPERTY = "type";

        private readonly IFileSystem fileSystem;

        protected ManifestParser(IFileSystem fileSystem)
        {
            this.fileSystem = fileSystem;
        }

        public abstract ExtensionType ExtensionType { get; }

        public Result<IExtensionManifest, ParseError> TryParse(string extensionDirectory)
        {
            var manifestPath = Path.Combine(extensionDirectory, ExtensibilityUtils.MANIFEST_FILE_NAME);
            if (!fileSystem.FileExists(manifestPath))
            {
                return Invalid($"The file '{ExtensibilityUtils.MANIFEST_FILE_NAME}' was not found.");
            }

            JObject manifest;
            try
            {
                manifest = JObject.Parse(fileSystem.ReadAllText(manifestPath));
            }
            catch (JsonException ex)
            {
                return Invalid(ex.Message);
            }

            var typeName = (manifest[TYPE_PROPERTY] as JValue)?.Value as string;
            if (string.IsNullOrEmpty(typeName))
            {
                return Invalid($"The manifest does not name the extension's \"{TYPE_PROPERTY}\".");
            }

            if (!Enum.TryParse(typeName, ignoreCase: true, out ExtensionType extensionType) || !Enum.IsDefined(typeof(ExtensionType), extensionType))
            {
                return Invalid($"'{typeName}' is not a type of extension.");
            }

            if (extensionType != ExtensionType)
            {
                return NewResult.Error(new ParseError(ParseResult.WrongExtensionType, $"The manifest is of a {extensionType} extension."));
            }

            return Parse(extensionDirectory, manifest);
        }

        /// <summary>
        /// Reads what an extension of this parser's type declares beyond its type.
        /// </summary>
        protected abstract Result<IExtensionManifest, ParseError> Parse(string extensionDirectory, JObject manifest);

        protected bool FileExists(string path) => fileSystem.FileExists(path);

        protected static Result<IExtensionManifest, ParseError> Invalid(string errorMessage) =>
            NewResult.Error(new ParseError(ParseResult.InvalidManifest, errorMessage));
    }

    /// <summary>
    /// A .NET extension's manifest: the assembly (a file in the extension's folder) that holds its
    /// exports, named by "assembly".
    /// </summary>
    public sealed record CSharpExtensionManifest(string Assembly) : IExtensionManifest
    {
        public ExtensionType ExtensionType => ExtensionType.CSharp;
    }

    [Service]
    public class CSharpManifestParser : ManifestParser
    {
        private const string ASSEMBLY_PROPERTY = "assembly";

        public CSharpManifestParser(IFileSystem fileSystem) : base(fileSystem)
        {
        }

        public override ExtensionType ExtensionType => ExtensionType.CSharp;

        protected override Result<IExtensionManifest, ParseError> Parse(string extensionDirectory, JObject manifest)
        {
            var assembly = (manifest[ASSEMBLY_PROPERTY] as JValue)?.Value as string;
            if (string.IsNullOrEmpty(assembly))
            {
                return Invalid($"The manifest does not name the extension's \"{ASSEMBLY_PROPERTY}\".");
            }

            if (Path.GetFileName(assembly) != assembly || !FileExists(Path.Combine(extensionDirectory, assembly)))
            {
                return Invalid($"The assembly '{assembly}' is not in the extension's folder.");
            }

            return NewResult.Ok<IExtensionManifest>(new CSharpExtensionManifest(assembly));
        }
    }

    /// <summary>
    /// A web extension's manifest declares nothing beyond its type.
    /// </summary>
    public sealed record WebExtensionManifest : IExtensionManifest
    {
        public ExtensionType ExtensionType => ExtensionType.Web;
    }

    [Service]
    public class WebManifestParser : ManifestParser
    {
        public WebManifestParser(IFileSystem fileSystem) : base(fileSystem)
        {
        }

        public override ExtensionType ExtensionType => ExtensionType.Web;

        protected override Result<IExtensionManifest, ParseError> Parse(string extensionDirectory, JObject manifest) =>
            NewResult.Ok<IExtensionManifest>(new WebExtensionManifest());
    }
}
