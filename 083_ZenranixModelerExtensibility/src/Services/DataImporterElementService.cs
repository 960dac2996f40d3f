using System;
using Zenranix.Modeler.Utility;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter;
using Zenranix.StudioPro.ExtensionsAPI.Services;

namespace Zenranix.Modeler.Extensibility.Services
{
    /// <summary>
    /// The import structure of a data importer document read from sample data. The IDE does not
    /// make it from JSON data yet: the call refuses, as the other services do for work the IDE
    /// does not do for extensions.
    /// </summary>
    [Service]
    public class DataImporterElementService : IDataImporterElementService
    {
        public IDataImporterElement CreateDataImporterElement(IModel model, string jsonString, string rootName) =>
            throw new NotSupportedException("The IDE makes no import structure from JSON data for extensions.");
    }
}
