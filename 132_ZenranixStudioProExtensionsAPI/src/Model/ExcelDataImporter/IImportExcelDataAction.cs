/*
 * Microflow action that imports a file variable into an output variable, using a template
 * referenced by qualified name.
 */
using Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter
{
    public interface IImportExcelDataAction: IMicroflowAction
    {
        IQualifiedName<ITemplate> Template { get; set; }
        string FileVariableName { get; set; }
        string OutputVariableName { get; set; }
    }
}
