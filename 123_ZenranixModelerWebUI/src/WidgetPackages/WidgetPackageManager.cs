using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ionic.Zip;
using Newtonsoft.Json.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Packages;
using Zenranix.Modeler.Packages.Xml;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.WebUI.Deployment;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.Translations;
using Zenranix.Shared.CustomWidgets.Instantiation;
using Zenranix.Shared.CustomWidgets.Xml;

namespace Zenranix.Modeler.WebUI.WidgetPackages
{
    /// <summary>
    /// Holds the widget packages of the open project: the .mpk files of its widgets folder, each
    /// with a package.xml whose client module names the widget XML files. They are read when a
    /// project opens and whenever RefreshPackages is called; a package that cannot be read is left
    /// out and logged.
    /// </summary>
    [Service]
    public class WidgetPackageManager : IWidgetPackageManager, IWidgetPackageImporter
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        private const string DEPENDENCIES_FILE_NAME = "dependencies.json";
        private const string LOCALES_DIRECTORY = "locales/";

        private readonly IPackageImporter packageImporter;
        private readonly IFileSystem fileSystem;
        private readonly IWidgetJsExtensionManager extensionManager;
        private readonly IPluggableContentTranslator pluggableContentTranslator;

        private IReadOnlyList<WidgetPackage> packages = new WidgetPackage[0];

        public event Action PackagesChanged;

        public WidgetPackageManager(
            IPackageImporter packageImporter,
            IFileSystem fileSystem,
            IWidgetJsExtensionManager extensionManager,
            IPluggableContentTranslator pluggableContentTranslator,
            IProjectManager projectManager)
        {
            this.packageImporter = packageImporter;
            this.fileSystem = fileSystem;
            this.extensionManager = extensionManager;
            this.pluggableContentTranslator = pluggableContentTranslator;

            projectManager.ProjectOpened += (project, _) => RefreshPackages(project);
            projectManager.ProjectClosed += (_, _) =>
            {
                packages = new WidgetPackage[0];
                PackagesChanged?.Invoke();
            };
        }

        public IEnumerable<WidgetPackage> Packages => packages;

        /// <summary>
        /// The first package (by file name) that declares the widget wins; null when none does.
        /// </summary>
        public CustomWidgetType FindWidgetType(string widgetId)
        {
            if (widgetId == null)
            {
                return null;
            }

            return packages.SelectMany(package => package.WidgetTypes).FirstOrDefault(type => type.WidgetId == widgetId);
        }

        public IEnumerable<WidgetPackage> GetPackages(IEnumerable<string> widgetIds)
        {
            var ids = new HashSet<string>(widgetIds);
            return packages.Where(package => package.WidgetTypes.Any(type => ids.Contains(type.WidgetId))).ToList();
        }

        public void RefreshPackages(IProject project)
        {
            var loaded = new List<WidgetPackage>();
            var errorMessages = new List<string>();
            LoadWidgetPackages(WebUILocations.GetWidgetsDirectory(project), loaded, errorMessages);
            errorMessages.ForEach(message => logger.Warn(message));

            packages = loaded;
            // The configuration scripts and translations of the widgets are handed on, so property
            // visibility, checks, previews and widget texts follow the packages just read.
            foreach (var package in loaded)
            {
                foreach (var widgetType in package.WidgetTypes)
                {
                    extensionManager.Register(widgetType);
                    pluggableContentTranslator.AddWidgetLocalizations(widgetType, package);
                }
            }

            PackagesChanged?.Invoke();
        }

        public void LoadWidgetPackages(string widgetsPath, IList<WidgetPackage> packages, IList<string> errorMessages)
        {
            if (!fileSystem.DirectoryExists(widgetsPath))
            {
                return;
            }

            var packageFiles = fileSystem.GetFilesInDirectory(widgetsPath, "*.mpk", SearchOption.TopDirectoryOnly)
                .OrderBy(path => Path.GetFileName(path), StringComparer.OrdinalIgnoreCase);
            foreach (var packageFile in packageFiles)
            {
                try
                {
                    packages.Add(ParsePackage(packageFile));
                }
                catch (Exception e)
                {
                    errorMessages.Add($"Could not load widget package '{Path.GetFileName(packageFile)}': {e.Message}");
                }
            }
        }

        public WidgetPackage ParsePackage(string packageFilePath)
        {
            using (var zipFile = packageImporter.ReadZipFile(packageFilePath))
            {
                return ParsePackage(zipFile);
            }
        }

        public WidgetPackage ParsePackage(ZipFile zipFile)
        {
            PackageXml packageXml = packageImporter.ReadPackageXml(zipFile);
            ClientModuleXml clientModule = packageXml.ClientModule
                ?? throw new PackageException("The package holds no client module, so it is not a widget package.");

            // Widget packages name themselves on their client module; metadata, when present,
            // takes precedence.
            PackageMetadata metadata = packageImporter.GetPackageMetadata(packageXml);
            if (metadata.IsEmpty)
            {
                metadata = new PackageMetadata(clientModule.Name, clientModule.Name, clientModule.Version, "");
            }

            var widgetFiles = clientModule.WidgetFiles?.WidgetFiles ?? new WidgetFileXml[0];
            var widgetTypes = widgetFiles.Select(widgetFile => ReadWidgetType(zipFile, widgetFile.Path, clientModule.Version)).ToList();

            var dependencies = widgetTypes
                .SelectMany(type => ReadDependencies(type.NativeDependencies))
                .GroupBy(dependency => (dependency.Name, dependency.Version))
                .Select(group => group.First())
                .ToList();

            return new WidgetPackage(zipFile.Name, metadata, widgetTypes, ReadTranslations(zipFile, ""))
            {
                Dependencies = dependencies
            };
        }

        private static CustomWidgetType ReadWidgetType(ZipFile zipFile, string widgetFilePath, string version)
        {
            WidgetXml widgetXml = new WidgetXmlParser().Parse(widgetFilePath, ReadText(zipFile, widgetFilePath)
                ?? throw new PackageException($"File '{widgetFilePath}' not found."));
            var widgetType = (CustomWidgetType)new CustomWidgetTypeCreator(new ModelSdkModel()).Create(widgetXml);

            // The files that belong to a widget sit beside its XML file and are named after it,
            // e.g. "Foo/Foo.xml" has "Foo/Foo.icon.png".
            string directory = GetDirectory(widgetFilePath);
            string baseName = directory + Path.GetFileNameWithoutExtension(widgetFilePath);

            widgetType.Version = version;
            widgetType.WidgetFileName = widgetFilePath;
            widgetType.PhoneGapEnabled = widgetXml.PhoneGap.Enabled;
            widgetType.Icon = ReadImage(ReadBytes(zipFile, baseName + ".icon.png")
                ?? (string.IsNullOrEmpty(widgetXml.Icon) ? null : Convert.FromBase64String(widgetXml.Icon)));
            widgetType.Image = ReadImage(ReadBytes(zipFile, baseName + ".tile.png"));
            // Eto images need the UI platform, which headless runs (builds, scans) do not start.
            widgetType.EtoIcon = Eto.Platform.Instance != null ? widgetType.Icon.ToEtoImage() : null;
            widgetType.Configuration = ReadText(zipFile, baseName + ".editorConfig.js") ?? "";
            widgetType.NativeDependencies = ReadText(zipFile, directory + DEPENDENCIES_FILE_NAME);
            // Widgets at the package's root share its translations and have none of their own.
            if (directory != "")
            {
                widgetType.WidgetTranslations = ReadTranslations(zipFile, directory);
            }

            return widgetType;
        }

        /// <summary>
        /// The JSON files of the locales folder under the directory, by language code (the file
        /// name, e.g. "en-US" for "locales/en-US.json").
        /// </summary>
        private static IReadOnlyDictionary<string, string> ReadTranslations(ZipFile zipFile, string directory)
        {
            string prefix = directory + LOCALES_DIRECTORY;
            return zipFile.Entries
                .Where(entry => !entry.IsDirectory
                    && entry.FileName.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)
                    && entry.FileName.EndsWith(".json", StringComparison.OrdinalIgnoreCase)
                    && entry.FileName.IndexOf('/', prefix.Length) < 0)
                .GroupBy(entry => Path.GetFileNameWithoutExtension(entry.FileName))
                .ToDictionary(group => group.Key, group => ReadText(zipFile, group.First().FileName));
        }

        /// <summary>
        /// A dependencies file is a JSON object of npm package name to version; anything else
        /// declares nothing here (DependencySource reports it as broken).
        /// </summary>
        private static IEnumerable<WidgetDependency> ReadDependencies(string json)
        {
            if (string.IsNullOrWhiteSpace(json))
            {
                return Enumerable.Empty<WidgetDependency>();
            }

            try
            {
                return JToken.Parse(json) is JObject dependencies
                    ? dependencies.Properties().Where(p => p.Value.Type == JTokenType.String)
                        .Select(p => new WidgetDependency(p.Name, (string)p.Value)).ToList()
                    : Enumerable.Empty<WidgetDependency>();
            }
            catch (Newtonsoft.Json.JsonReaderException)
            {
                return Enumerable.Empty<WidgetDependency>();
            }
        }

        private static string GetDirectory(string pathInZip)
        {
            int separator = pathInZip.Replace('\\', '/').LastIndexOf('/');
            return separator < 0 ? "" : pathInZip.Substring(0, separator + 1).Replace('\\', '/');
        }

        private static System.Drawing.Image ReadImage(byte[] data)
        {
            // The image reads from its stream for its whole life, so the stream stays open.
            return data == null ? null : System.Drawing.Image.FromStream(new MemoryStream(data));
        }

        private static byte[] ReadBytes(ZipFile zipFile, string pathInZip)
        {
            ZipEntry entry = zipFile[pathInZip];
            if (entry == null || entry.IsDirectory)
            {
                return null;
            }

            using (var stream = new MemoryStream())
            {
                entry.Extract(stream);
                return stream.ToArray();
            }
        }

        private static string ReadText(ZipFile zipFile, string pathInZip)
        {
            ZipEntry entry = zipFile[pathInZip];
            if (entry == null || entry.IsDirectory)
            {
                return null;
            }

            using (var reader = new StreamReader(entry.OpenReader()))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
