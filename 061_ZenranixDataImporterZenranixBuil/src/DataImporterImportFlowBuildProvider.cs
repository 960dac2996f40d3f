/*
 * Counterpart to the other build provider, for documents whose UseAsMappingSource is true: before
 * each build it has ModelGenerator replace their import mappings with Java actions and then
 * removes them, so the two providers split the documents between them.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenranix.DataImporter.Implementations.Services;
using Zenranix.StudioPro.ExtensionsAPI.Build;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter;

namespace Zenranix.DataImporter.ZenranixBuildExtension
{
    [Export(typeof(BuildExtension))]
    internal class DataImporterImportFlowBuildProvider : BuildExtension
    {
        [ImportingConstructor]
        public DataImporterImportFlowBuildProvider(StudioProServices studioProServices) { }

        public override object ProcessModelBeforeBuild(IModel model)
        {
            var dataImporterDocuments = ModelGenerator.GetAllDataImporterDocuments(model)
                .Where(d => d.UseAsMappingSource.Equals(true)).ToList();
            // Skipped when no document is a mapping source; as in the other provider, null is
            // returned in every case.
            if (dataImporterDocuments.Count > 0)
            {
                ModelGenerator.ReplaceAllImportMappingWithJavaAction(model, dataImporterDocuments);
                ModelGenerator.RemoveDocumentsFromModel(model, dataImporterDocuments);
            }
            return null;
        }
    }
}
