/*
 * Writes the deployment metadata file as one indented JSON object, letting each registered
 * IMetadataWriter add its own properties in enumeration order. The file lives at
 * DeploymentDir\model\metadata.json, where DeploymentProcessBuilder reads its RuntimeVersion to
 * decide whether to clean before a build.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Deployment
{
    [Service]
    public class MetadataFileGenerator : IMetadataFileGenerator
    {
        private readonly IEnumerable<IMetadataWriter> metadataWriters;

        public MetadataFileGenerator([NotNull] IEnumerable<IMetadataWriter> metadataWriters)
        {
            if (metadataWriters == null)
            {
                throw new ArgumentNullException(nameof(metadataWriters));
            }

            this.metadataWriters = metadataWriters;
        }

        public void GenerateMetadataFile(IProject project)
        {
            if (project == null)
            {
                throw new ArgumentNullException(nameof(project));
            }

            // File.CreateText overwrites an existing file and throws if the model directory does
            // not exist. Writers must emit properties only, because the enclosing object is opened
            // and closed here.
            using (var file = File.CreateText(GetMetadataFilePath(project)))
            {
                using (var writer = new JsonTextWriter(file))
                {
                    writer.Formatting = Formatting.Indented;
                    writer.WriteStartObject();
                    foreach (var metadataWriter in this.metadataWriters)
                    {
                        metadataWriter.WriteMetadataProperties(project, writer);
                    }
                    writer.WriteEndObject();
                }
            }
        }

        public static string GetMetadataFilePath(IProject project)
        {
            return Path.Combine(project.DeploymentDir, "model", "metadata.json");
        }
    }
}
