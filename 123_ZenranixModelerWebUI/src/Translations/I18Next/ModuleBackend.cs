/*
 * Loads translation JSON files from a folder through IFileSystem. ReadJson finds the file with
 * FindFile, then opens and parses it, and returns null when no file is found.
 */
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using I18Next.Net.Backends;
using I18Next.Net.TranslationTrees;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Translations.I18Next
{
    public class ModuleBackend : JsonBackend
    {
        private IFileSystem fileSystem;
        private string basePath;

        public ModuleBackend(IFileSystem fileSystem, string basePath)
        {
            this.fileSystem = fileSystem;
            this.basePath = basePath;
        }

        protected override JsonObject? ReadJson(string language, string @namespace)
        {
            var filePath = this.FindFile(language, @namespace);
            if (filePath is not null)
            {
                return ReadJson(filePath);
            }

            return null;
        }

        private JsonObject? ReadJson(string path)
        {
            using Stream translationFile = this.fileSystem.OpenFileForReading(path);
            // A root that is not an object, such as an array, gives null. Malformed JSON makes
            // JsonNode.Parse throw, and that is not caught here.
            return JsonNode.Parse(translationFile) as JsonObject;
        }

        private string? FindFile(string language, string @namespace)
        {
            // The full language folder is tried first, then the folder named by
            // BackendUtilities.GetLanguagePart. Null means neither folder holds <namespace>.json.
            string filePath = Path.Combine(this.basePath, language, @namespace + ".json");
            if (this.fileSystem.FileExists(filePath))
            {
                return filePath;
            }

            filePath = Path.Combine(this.basePath, BackendUtilities.GetLanguagePart(language), @namespace + ".json");
            if (this.fileSystem.FileExists(filePath))
            {
                return filePath;
            }

            return null;
        }
    }
}
