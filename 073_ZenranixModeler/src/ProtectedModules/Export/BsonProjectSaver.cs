using System;
using System.IO;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Packages;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Operations;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;

namespace Zenranix.Modeler.ProtectedModules.Export
{
    [Service]
    internal class BsonProjectSaver : IBsonProjectSaver
    {
        private readonly IFileSystem fileSystem;

        public BsonProjectSaver(IFileSystem fileSystem)
        {
            this.fileSystem = fileSystem;
        }

        /// <summary>
        /// Save as bson is the same as save-as-json, only the output differs
        /// </summary>
        public Result SaveProject(IProject project, string filePath)
        {
            return SaveProject(project, filePath, null);
        }

        /// <summary>
        /// Save as bson is the same as save-as-json, only the output differs
        /// </summary>
        public Result SaveProject(IProject project, string filePath, IProgressInfo info = null)
        {
            try
            {
                // Bytes are written to the target only after serialising in full, so a failure
                // part way leaves the file untouched.
                using (var memStream = new MemoryStream())
                using (var writer = new BsonDataWriter(memStream))
                {
                    WriteMetadataAndProject(project, writer);
                    var data = memStream.ToArray();
                    this.fileSystem.WriteAllBytes(filePath, data);
                    return Result.Success();
                }
            }
            catch (Exception exception)
            {
                return Result.Failure($"An error occurred while saving the project: {exception.Message}").WithException(exception);
            }
        }

        private static void WriteMetadataAndProject(
            IProject project,
            BsonDataWriter writer)
        {
            // The root document holds "_ProductVersion" and "Contents"; readers depend on these
            // property names.
            writer.WriteStartObject();
            // Similar to json: we store the version as metadata.
            writer.WriteProperty("_ProductVersion", Database.ProductVersion);

            // bson requires an object; the modeler structure we want to write is contained within Contents
            writer.WritePropertyName("Contents");
            var unit = project;
            new UnitWriter(Database.TypeCache, false, true).WriteBson(writer, unit);
            writer.WriteEndObject();
        }
    }
}
