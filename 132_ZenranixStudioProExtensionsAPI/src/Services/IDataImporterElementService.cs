/*
 * Service that creates a data importer element in a given model from a JSON string and a root
 * name.
 */
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter;

namespace Zenranix.StudioPro.ExtensionsAPI.Services
{
    public interface IDataImporterElementService
    {
        public IDataImporterElement CreateDataImporterElement(IModel model, string jsonString, string rootName);
    }
}
