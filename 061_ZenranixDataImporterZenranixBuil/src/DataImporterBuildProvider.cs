/*
 * Before each build, picks the data importer documents whose UseAsMappingSource is false, has
 * ModelGenerator replace their custom activities with Java actions, and then removes those
 * documents from the model.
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
    internal class DataImporterBuildProvider : BuildExtension
    {
        [ImportingConstructor]
        public DataImporterBuildProvider(StudioProServices studioProServices) { }

        public override object ProcessModelBeforeBuild(IModel model)
        {
            var dataImporterDocuments = ModelGenerator.GetAllDataImporterDocuments(model)
                .Where(d => d.UseAsMappingSource.Equals(false)).ToList();
            // When no document qualifies, the model is left untouched; the replacement runs first,
            // while the documents are still in the model.
            if (dataImporterDocuments.Count > 0)
            {
                ModelGenerator.ReplaceAllCustomActivityWithJavaAction(model, dataImporterDocuments);
                ModelGenerator.RemoveDocumentsFromModel(model, dataImporterDocuments);
            }
            return null;
        }
    }
}
