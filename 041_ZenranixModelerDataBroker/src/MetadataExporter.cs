/*
 * Writes a published Kafka service's descriptor to a JSON file and reads a descriptor back, with
 * file access going through the injected file system. Both directions first check that the
 * filename is non-blank, rooted and already an absolute, normalized path. The file's path is on
 * the file system's allowed list only while it is read or written. Exceptions from reading,
 * parsing or writing come back as failed results, and import and export share one static
 * serializer configuration.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DataBroker
{
	[Service]
	public class MetadataExporter : IMetadataExporter
	{
		private readonly IFileSystem fileSystem;

		private static readonly JsonSerializer serializer;

		private static readonly JsonSerializerSettings serializerSettings;
		
		static MetadataExporter()
		{
			serializerSettings = new JsonSerializerSettings
			{
				DefaultValueHandling = DefaultValueHandling.Ignore,
				#pragma warning disable 618
				ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor
				#pragma warning restore 618
			};
			serializer = JsonSerializer.Create(serializerSettings);
		}

		public MetadataExporter(IFileSystem fileSystem)
		{
			this.fileSystem = fileSystem;
		}

		public Result Export(PublishedKafkaService service, string filename)
		{
			// TryExport is deferred in a lambda and chained after the filename check.
			return IsValidFilename(filename).And(() => TryExport(service, filename));
		}

		public Result<KafkaServiceDescriptor> Import(string filename)
		{
			return IsValidFilename(filename)
				.Then(() => TryImport(filename));
		}

		private static Result IsValidFilename(string filename)
		{
			if (string.IsNullOrWhiteSpace(filename))
			{
				return Result.Failure("A filename is required to import or export the service.");
			}
			// E.g. a rooted path with a ".." segment fails the second check, because GetFullPath
			// normalizes it to a different string.
			return Result.Conditional(Path.IsPathRooted(filename), "The file to import or export needs to be on a rooted path.")
				.And(() => Result.Conditional(Path.GetFullPath(filename) == filename, "The file to import or export needs to be on an absolute path."));
		}

		private Result<KafkaServiceDescriptor> TryImport(string filename)
		{
			try
			{
				// Allowed before any access and removed in finally, so the path is allowed only
				// during this import, whether it succeeds or fails.
				fileSystem.AddAllowedPath(filename);
				if (!fileSystem.FileExists(filename))
				{
					return Result.Failure<KafkaServiceDescriptor>($"File does not exist, or cannot be read: '{filename}'.");
				}
				var fileContent = fileSystem.ReadAllText(filename);
				return JsonConvert.DeserializeObject<KafkaServiceDescriptor>(fileContent, serializerSettings);
			}
			catch (Exception ex)
			{
				return Result.Failure<KafkaServiceDescriptor>(ex, "Failed to import the service descriptor.");
			}
			finally
			{
				fileSystem.RemoveAllowedPath(filename);
			}
		}

		private Result TryExport(PublishedKafkaService service, string filename)
		{
			try
			{
				var directoryName = Path.GetDirectoryName(filename);
				// A missing directory is reported as a failure before anything is written.
				if (!fileSystem.DirectoryExists(directoryName))
				{
					return Result.Failure($"Directory '{directoryName}' does not exist.");
				}
				// WithAllowedPath grants access to the file only for this write.
				fileSystem.WithAllowedPath(filename, () => ExportKafkaServiceDescriptor(fileSystem, service.KafkaServiceDescriptor(), filename));
				return Result.Success();
			}
			catch (Exception ex)
			{
				return Result.Failure(ex, "Failed to export the Published Kafka Service's service feed.");
			}
		}

		private static void ExportKafkaServiceDescriptor(IFileSystem fileSystem, KafkaServiceDescriptor descriptor, string filename)
		{
			// The writer is disposed before the stream, which flushes the JSON into it.
			using (var stream = fileSystem.OpenNewFileForWriting(filename))
			{
				using (var writer = new StreamWriter(stream))
				{
					serializer.Serialize(writer, descriptor);
				}
			}
		}
	}
}
