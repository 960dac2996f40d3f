/*
 * Serializes a project to BSON and writes it to a file. SaveProject builds the whole document in
 * memory through WriteMetadataAndProject and only then hands the bytes to the file system in a
 * single write. The document is one object: a product-version property followed by a Contents
 * property that holds the project. Any exception from serializing or writing is caught and
 * returned as a failed Result that carries both its message and the exception.
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Operations;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using System;
using System.IO;
using System.Linq;

namespace Zenranix.Modeler.ProtectedModules
{
    [Service]
    class BsonProjectSaver : IBsonProjectSaver
    {
        private readonly IFileSystem fileSystem;
        private readonly IDatabaseManager databaseManager;

        public BsonProjectSaver(IFileSystem fileSystem, IDatabaseManager databaseManager)
        {
            this.fileSystem = fileSystem;
            this.databaseManager = databaseManager;
        }

        public Result SaveProject(Core.IProject project, string filePath)
        {
            try
            {
                using (var stream = new MemoryStream())
                using (var jsonWriter = new BsonDataWriter(stream))
                {
                    WriteMetadataAndProject(project, jsonWriter);
                    var data = stream.ToArray();
                    // The file is written only after serialization has finished, so an exception
                    // while writing the project leaves the target file untouched.
                    fileSystem.WriteAllBytes(filePath, data);

                    return Result.Success();
                }
            }
            catch (Exception ex)
            {
                return Result.Failure("An error occurred while saving the project: {0}", ex.Message).WithException(ex);
            }
        }

        private void WriteMetadataAndProject(Core.IProject project, BsonDataWriter writer)
        {
            writer.WriteStartObject();
            JsonWriterUtil.WriteProperty(writer, "_ProductVersion", databaseManager.ProductVersion);
            // Only the property name is written here; the UnitWriter call that follows writes its
            // value, so these calls must keep this order.
            writer.WritePropertyName("Contents");
            
            var unitWriter = new UnitWriter(Database.TypeCache, false, true);
            unitWriter.WriteBson(writer, project);

            writer.WriteEndObject();
        }
    }
}
