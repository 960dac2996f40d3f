using Zenranix.Modeler.ExcelDataImporter.Model;
using Zenranix.Modeler.Extensibility.Model;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Utility;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter;
using Zenranix.StudioPro.ExtensionsAPI.Services;

namespace Zenranix.Modeler.Extensibility.Services
{
    /// <summary>
    /// The import structure of a data importer document read from sample JSON data: the element
    /// tree the IDE reads from a JSON snippet (as a JSON structure does), copied into data importer
    /// elements, the root under the given name. None when the JSON can't be read.
    /// </summary>
    [Service]
    public class DataImporterElementService : IDataImporterElementService
    {
        public IDataImporterElement CreateDataImporterElement(IModel model, string jsonString, string rootName)
        {
            var json = JsonElementFactory.ReadJsonString(jsonString);
            if (json == null)
            {
                return null;
            }

            var root = Copy(json, null);
            root.ExposedName = rootName;
            return (IDataImporterElement)((ExtensionModel)model).Wrap(root, typeof(IDataImporterElement));
        }

        private static DataImporterElement Copy(JsonElement json, DataImporterElement container)
        {
            var element = new DataImporterElement(container);
            element.Initialize(json);
            foreach (JsonElement child in json.Children)
            {
                element.Children.Add(Copy(child, element));
            }

            return element;
        }
    }
}
