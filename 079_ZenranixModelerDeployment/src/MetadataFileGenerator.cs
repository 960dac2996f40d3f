/*
 * Writes the deployment's model/metadata.json as one indented JSON object whose properties come
 * from every injected metadata writer in turn; each writer adds its properties between the shared
 * start and end of that object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Deployment
{
	[Service]
	public class MetadataFileGenerator : IMetadataFileGenerator
	{
		private readonly IEnumerable<IMetadataWriter> metadataWriters;

		public MetadataFileGenerator(IEnumerable<IMetadataWriter> metadataWriters)
		{
			this.metadataWriters = metadataWriters;
		}

		public void GenerateMetadataFile(IProject project)
		{
			if(project == null)
				throw new ArgumentNullException(nameof(project));

			// File.CreateText overwrites an existing file and throws if the model folder does not
			// exist.
			using(var sw = File.CreateText(GetMetadataFilePath(project))) 
			using(var writer = new JsonTextWriter(sw)) {
				writer.Formatting = Formatting.Indented;
				writer.WriteStartObject();
				foreach(var metadataWriter in metadataWriters)
				{
					metadataWriter.WriteMetadataProperties(project, writer);
				}
				writer.WriteEndObject();
			}
		}

		/// <summary>
		/// DeploymentProcessBuilder also uses this path to decide whether a deployment counts as a
		/// first-time deployment.
		/// </summary>
		public static string GetMetadataFilePath(IProject project)
		{
			return Path.Combine(project.DeploymentDir, "model", "metadata.json");
		}
	}
}
