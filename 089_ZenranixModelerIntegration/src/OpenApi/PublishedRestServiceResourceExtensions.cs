/*
 * Derives the OpenAPI pieces of one published REST resource: its tag, its path entries, and the
 * import and export mappings its operations use.
 */
namespace Zenranix.Modeler.Integration.OpenApi
{
    using System.Collections.Generic;
    using System.Linq;
    using JsonSchema;
    using Zenranix.Modeler.Integration.JsonSchema;

    public static class PublishedRestServiceResourceExtensions
    {
        public static Tag GenerateTag(this PublishedRestServiceResource resource)
        {
            return new Tag
            {
                Name = resource.Name,
                Description = resource.Documentation
            };
        }

        public static IEnumerable<KeyValuePair<string, PathItem>> GeneratePaths(
            this PublishedRestServiceResource resource,
            SchemaCollection<JSchema> definitions,
            bool basicSecurityEnabled)
        {
            // Yields one path entry per distinct relative service path. The result is lazy, so
            // nothing is generated until it is enumerated.
            return resource.Operations
                .GroupBy(op => op.RelativeServicePath)
                .Select(op => op.GeneratePath(definitions, basicSecurityEnabled));
        }

        public static IEnumerable<IExportMapping> ExportMappings(this PublishedRestServiceResource resource)
        {
            // Operations without an export mapping are skipped, and a mapping shared by several
            // operations is returned once for each of them.
            return resource.Operations.Select(op => op.ExportMapping).Where(m => m != null);
        }

        public static IEnumerable<IImportMapping> ImportMappings(this PublishedRestServiceResource resource)
        {
            return resource.Operations.Select(op => op.ImportMapping).Where(m => m != null);
        }
    }
}
