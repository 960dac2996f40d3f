/*
 * Loads plugin widget types from a folder. Each subdirectory that holds both package.json and
 * config.json has its config parsed and validated, then becomes a PluginWidgetType named and
 * versioned from package.json. When a config fails to parse or validate, the problems are shown in
 * an info dialog and that directory yields null instead of a type. All file access goes through
 * the injected IFileSystem.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.PluginWidgets.PackageReader
{
    [Service]
    internal class PluginWidgetPackageReader : IPluginWidgetPackageReader
    {
        private readonly IFileSystem fileSystem;

        private const string PACKAGE_JSON = "package.json";
        private const string CONFIG_JSON = "config.json";
        
        public PluginWidgetPackageReader([NotNull]IFileSystem fileSystem)
        {
            if (fileSystem == null) throw new ArgumentNullException(nameof(fileSystem));
            this.fileSystem = fileSystem;
        }
        
        public IEnumerable<PluginWidgetType> Read(string widgetsPath)
        {
            return FindWidgetDirectories(widgetsPath).SelectNotNull(ReadPluginWidgetType);
        }

        private PluginWidgetType ReadPluginWidgetType(string packagePath)
        {
            // package.json is read first so its name can label any error dialog; a malformed
            // package.json throws from here rather than being shown in a dialog.
            PackageJson packageJson = ReadPackageJson(Path.Combine(packagePath, PACKAGE_JSON));

            Result<JObject> result = Parse(Path.Combine(packagePath, CONFIG_JSON));
            if (result.Failed)
            {
                ShowErrorDialog(packageJson.Name, result.ErrorMessage);
                return null;
            }
            JObject config = result.Value;
            var validator = new ConfigJsonValidator();
            var errors = validator.Validate(config).ToList();
            // All validation errors are joined one per line, as "path: message", into a single
            // dialog.
            if (errors.Any())
            {
                ShowErrorDialog(packageJson.Name,
                    string.Join(Environment.NewLine, errors.Select(error => $"{error.JsonPath}: {error.Message}")));
                return null;
            }

            // PropertyDefinitions are built only from a config that passed validation.
            return new PluginWidgetType(packageJson.Name, packageJson.Version)
            {
                PropertyDefinitions = ConfigJsonReader.Read(config)
            };
        }

        private IEnumerable<string> FindWidgetDirectories(string widgetsPath)
        {
            return fileSystem.GetDirectories(widgetsPath)
                .Where(IsValidWidgetDirectory);
        }

        private bool IsValidWidgetDirectory(string path)
        {
            return fileSystem.FileExists(Path.Combine(path, PACKAGE_JSON)) && 
                   fileSystem.FileExists(Path.Combine(path, CONFIG_JSON));
        }

        private PackageJson ReadPackageJson(string path)
        {
            return JsonConvert.DeserializeObject<PackageJson>(fileSystem.ReadAllText(path));
        }

        private Result<JObject> Parse(string path)
        {
            try
            {
                return Result.Success(JObject.Parse(fileSystem.ReadAllText(path)));
            }
            catch (JsonReaderException e)
            {
                return Result.Failure<JObject>(e.Message);
            }
        }

        private static void ShowErrorDialog(string pluginWidgetName, string detailMessage)
        {
            Dialogs.Info($"Problems found while reading the config.json of {pluginWidgetName}.", detailMessage);
        }
    }
}
