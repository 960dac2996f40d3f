/*
 * Fills a service-worker script template with the deployment ID and lists of files to precache,
 * then writes it out. For the modern client only image URLs are injected. Otherwise it builds a
 * nested object of HTML files, shared assets, and per-profile, per-language page files. Every URL
 * comes from CreatePrecacheEntry, which either appends the deployment ID as a query or attaches an
 * MD5 revision.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Deployment;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Navigation;
using Zenranix.Modeler.WebUI.Projects;
using Zenranix.Modeler.WebUI.Util;
using Zenranix.Modeler.WebUI.Visitors;
using Zenranix.ModelSDK.Client;
using MoreLinq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Locations = Zenranix.Modeler.Projects.Locations;

namespace Zenranix.Modeler.WebUI.Export.Packaging
{
	[Service]
	public class ServiceWorkerGenerator : IServiceWorkerGenerator
	{
		private readonly IFileSystem fileSystem;
		private readonly IModelerSettingsManager modelerSettingsManager;

		public ServiceWorkerGenerator(IFileSystem fileSystem, IModelerSettingsManager modelerSettingsManager)
		{
			this.fileSystem = fileSystem;
			this.modelerSettingsManager = modelerSettingsManager;
		}

		/// <summary>
		/// Without a web profile that has PWA settings there is no service worker. Otherwise
		/// package mode always gets one, and other modes only when the modeler setting enables it.
		/// </summary>
		public bool ShouldBeGenerated(IProject project, DeploymentSettings settings)
		{
			if (!project.GetNavigation().WebProfiles.Any(profile => profile.ProgressiveWebAppSettings != null))
			{
				return false;
			}

			return settings.Mode == DeploymentMode.Package || modelerSettingsManager.Settings.EnableServiceWorker;
		}

		public void Generate(IProject project, string inputFilePath, string outputFilePath)
		{
			var isModernClient = ModernWebClientUtil.IsModernClientEnabled(project);
			var serviceWorkerTemplate = fileSystem.ReadAllText(inputFilePath);
			// CACHE_BUST becomes the deployment ID as a JSON string literal, for example "abc"
			// becomes "\"abc\"".
			serviceWorkerTemplate = serviceWorkerTemplate.Replace("CACHE_BUST", $"\"{project.DeploymentID}\"");

			if (isModernClient)
			{
				// One visitor is shared by all precaching profiles, so their reachable forms are
				// pooled. Profiles without precaching add nothing.
				var visitor = new ReachableFormsVisitor(SupportedPlatform.Web);
				EnumerableUtil.ForEach(project.GetNavigation().WebProfiles
					.Where(profile => profile.ProgressiveWebAppSettings?.Precaching == true),
					profile => visitor.VisitNavigationProfile(project, profile));

				var allUsedImages = FindUsedImages(project, visitor).Concat(FindStaticImageFiles(project));
				serviceWorkerTemplate = serviceWorkerTemplate.Replace("ALL_USED_IMAGES", JsonConvert.SerializeObject(allUsedImages));
			}
			else
			{
				var allStaticHtmlFiles = FindStaticDeploymentFiles(project, "html");

				// These queries stay lazy until JsonConvert enumerates them. Two precaching
				// profiles of the same kind would make ToDictionary throw ArgumentException.
				var precacheEntries = new PrecacheEntries
				{
					html = allStaticHtmlFiles,

					generic = FindClientFiles(project)
						.Concat(FindStaticDeploymentFiles(project, "json", "css", "js", "woff2", "woff", "svg"))
						.Concat(FindStaticImageFiles(project)),

					profiles = project.GetNavigation().WebProfiles
						.Where(profile => profile.ProgressiveWebAppSettings?.Precaching == true)
						.ToDictionary(
							profile => profile.Kind.ToString(),
							profile => FindProfilePrecacheEntries(project, profile)
						),
				};

				// Both the image placeholder and the extra-entry placeholder become "[]", and the
				// whole PrecacheEntries object goes into INJECTED_PRECACHE_ENTRIES.
				serviceWorkerTemplate = serviceWorkerTemplate
					.Replace("ALL_USED_IMAGES", JsonConvert.SerializeObject(Array.Empty<PrecacheEntry>()))
					.Replace("ADDITIONAL_PRE_CACHE_ENTRIES", JsonConvert.SerializeObject(Array.Empty<PrecacheEntry>()))
					.Replace("INJECTED_PRECACHE_ENTRIES", JsonConvert.SerializeObject(precacheEntries));
			}

			fileSystem.WriteAllText(outputFilePath, serviceWorkerTemplate);
		}

		/// <summary>
		/// Uses a fresh visitor for this profile alone, so its entries cover only what this profile
		/// reaches.
		/// </summary>
		private ProfilePrecacheEntries FindProfilePrecacheEntries(IProject project, NavigationProfile profile)
		{
			var visitor = new ReachableFormsVisitor(SupportedPlatform.Web);
			visitor.VisitNavigationProfile(project, profile);

			return new ProfilePrecacheEntries
			{
				generic = FindUsedImages(project, visitor),
				localized = FindUsedFormsPerLanguage(project, visitor),
			};
		}

		/// <summary>
		/// Lists the top-level .js files of mxclientsystem/mxui, with URLs relative to the runtime
		/// directory, for example mxclientsystem/mxui/x.js?&lt;deployment ID&gt;.
		/// </summary>
		private IEnumerable<PrecacheEntry> FindClientFiles(IProject project)
		{
			var clientDirectory = Path.Combine(Locations.RuntimeDir, "mxclientsystem", "mxui");

			IEnumerable<PrecacheEntry> entries = null;
			fileSystem.WithAllowedPath(clientDirectory, () =>
			{
				entries = fileSystem.EnumerateFilesInDirectory(clientDirectory, "*.js", SearchOption.TopDirectoryOnly)
					.Select(filePath => CreatePrecacheEntry(filePath, Locations.RuntimeDir, project.DeploymentID))
					.ToList(); // We need to convert it to a list to make sure the filesystem is not mutated after exiting the current method
			});

			return entries;
		}

		private IEnumerable<PrecacheEntry> FindStaticDeploymentFiles(IProject project, params string[] extensions)
		{
			var deploymentDirectory = WebUILocations.GetDeploymentDirectory(project);
			var ignoredDirectory = Path.Combine(deploymentDirectory, "preview");

			// Scans the whole deployment tree and keeps files with a listed extension whose path
			// does not start with the preview folder path.
			return fileSystem.EnumerateFilesInDirectory(deploymentDirectory, "*.*", SearchOption.AllDirectories)
				.Where(filePath => FilePathHasExtension(filePath, extensions) && !filePath.StartsWith(ignoredDirectory))
				.Select(filePath => CreatePrecacheEntry(filePath, deploymentDirectory, project.DeploymentID));
		}

		private IEnumerable<PrecacheEntry> FindStaticImageFiles(IProject project)
		{
			var imageDirectory = Path.Combine(Locations.RuntimeDir, "mxclientsystem", "images");

			IEnumerable<PrecacheEntry> entries = null;
			fileSystem.WithAllowedPath(imageDirectory, () =>
			{
				entries = fileSystem.EnumerateFilesInDirectory(imageDirectory, "*.gif", SearchOption.TopDirectoryOnly)
				   .Select(filePath => CreatePrecacheEntry(filePath, Locations.RuntimeDir, project.DeploymentID))
				   .ToList(); // We need to convert it to a list to make sure the filesystem is not mutated after exiting the current method
			});

			return entries;
		}

		/// <summary>
		/// Collects the export image IDs of all storage objects in the visited forms and drops
		/// nulls and duplicates. Each ID then resolves to its file in the image deployment folder,
		/// with the URL relative to the deployment directory. Resolution happens lazily, when the
		/// result is enumerated.
		/// </summary>
		private IEnumerable<PrecacheEntry> FindUsedImages(IProject project, ReachableFormsVisitor visitor)
		{
			return visitor.AllForms
				.SelectMany(document => document.GetAllStorageObjects<IExportImage>())
				.SelectNotNull(exportImage => exportImage.GetImageIdForExport())
				.Distinct()
				.Select(id =>
				{
					var filePathToPrecache = Path.Combine(
						WebUILocations.GetImageDeploymentDirectory(project),
						id.Resolve(project).FileName
					);

					return CreatePrecacheEntry(
						filePathToPrecache,
						WebUILocations.GetDeploymentDirectory(project),
						project.DeploymentID
					);
				});
		}

		private Dictionary<string, IEnumerable<PrecacheEntry>> FindUsedFormsPerLanguage(IProject project, ReachableFormsVisitor visitor)
		{
			var usedForms = visitor.Pages.Concat<FormBase>(visitor.Layouts);

			return project.Settings.LanguageSettings.Languages
				.ToDictionary(
					language => language.Code,

					language => usedForms.Select(form =>
					{
						var filePathToPrecache = Path.Combine(
							WebUILocations.GetPagesDeploymentDirectory(project),
							language.Code,
							form.GetModule().Name,
							FormExporter.GetFileName(form)
						);

						return CreatePrecacheEntry(
							filePathToPrecache,
							WebUILocations.GetDeploymentDirectory(project),
							project.DeploymentID
						);
					})
				);
		}

		/// <summary>
		/// Case-insensitive suffix test on "." plus the extension, so "Index.HTML" matches "html"
		/// but "a.html.bak" does not.
		/// </summary>
		private static bool FilePathHasExtension(string path, params string[] extensions)
		{
			return extensions.Any(extension => path.EndsWith("." + extension, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>
		/// HTML and woff2 files get a plain URL plus an MD5 revision. Everything else gets
		/// "?&lt;cacheBust&gt;" and a null revision. With root "D:\dep" and ID "42",
		/// "D:\dep\js\a.js" gives "js/a.js?42", while "D:\dep\index.html" gives "index.html" with a
		/// hex revision.
		/// </summary>
		private PrecacheEntry CreatePrecacheEntry(string filePath, string rootPath, string cacheBust)
		{
			bool needsCacheBustQuery = !FilePathHasExtension(filePath, "html", "woff2");
			var cacheBustQueryString = needsCacheBustQuery ? "?" + cacheBust : "";
			var checksum = needsCacheBustQuery ? null : ComputeChecksum(filePath);

			return new PrecacheEntry
			{
				url = PathUtil.ToUnixStyle(PathUtil.ToRelativePath(filePath, rootPath)) + cacheBustQueryString,
				revision = checksum
			};
		}

		/// <summary>
		/// Produces the MD5 of the file's bytes as 32 lowercase hex characters, since the dashes
		/// from BitConverter are stripped.
		/// </summary>
		private string ComputeChecksum(string filePath)
		{
			using (var md5 = MD5.Create())
			using (var stream = fileSystem.OpenFileForReading(filePath))
			{
				return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "").ToLowerInvariant();
			}
		}

		/// <summary>
		/// Json.NET writes these lower-case property names as the JSON keys, so renaming a property
		/// changes the injected output.
		/// </summary>
		private class PrecacheEntries
		{
			public IEnumerable<PrecacheEntry> html { get; set; }

			public IEnumerable<PrecacheEntry> generic { get; set; }

			public Dictionary<string, ProfilePrecacheEntries> profiles { get; set; }
		}

		private class ProfilePrecacheEntries
		{
			public IEnumerable<PrecacheEntry> generic { get; set; }

			public Dictionary<string, IEnumerable<PrecacheEntry>> localized { get; set; }
		}

		/// <summary>
		/// url is relative with forward slashes. revision is null whenever the URL already carries
		/// the cache-bust query.
		/// </summary>
		private class PrecacheEntry
		{
			public string url { get; set; }
			public string revision { get; set; }
		}
	}
}
