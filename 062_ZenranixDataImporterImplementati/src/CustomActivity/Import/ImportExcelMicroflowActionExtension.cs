/*
 * Tells the microflow editor how the import-from-file action behaves, exported through MEF: its
 * caption, the list variable it outputs and the file variable it reads. The output is a list of
 * the entity mapped by the first Excel sheet or by the CSV template's sheet. Without an output
 * name or resolvable template contents, no variable is defined.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenranix.StudioPro.ExtensionsAPI.Model.DataTypes;
using Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter;
using Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;

namespace Zenranix.DataImporter.Implementations.CustomActivity.Import;

[Export(typeof(MicroflowActionExtension<IImportExcelDataAction>))]
public class ImportExcelMicroflowActionExtension : MicroflowActionExtension<IImportExcelDataAction>
{
    public override string GetCaption(IImportExcelDataAction action)
    {
        return "Import data from file";
    }

    public override DefinedVariable? GetDefinedVariable(IImportExcelDataAction action)
    {
        if (string.IsNullOrEmpty(action.OutputVariableName) || action.Template == null ||
            action.Template?.Resolve()?.Contents == null)
        {
            return null;
        }

        // An Excel template with no sheets, or any other contents type, yields a null entity and
        // so no variable.
        var entity = (action.Template?.Resolve()?.Contents) switch
        {
            IExcelTemplateContents excelTemplateContents => excelTemplateContents.GetSheets().Count > 0
                ? excelTemplateContents.GetSheets()[0]?.Entity
                : null,

            ICSVTemplateContents csvTemplateContents => csvTemplateContents.Sheet.Entity,

            _ => null
        };

        // The getter and setter closures let a rename in the editor write back to
        // OutputVariableName.
        return entity == null
            ? null
            : new DefinedVariable(
                () => action.OutputVariableName,
                newName => action.OutputVariableName = newName,
                DataType.List(entity));
    }

    public override IEnumerable<ExpressionWithContext> GetExpressions(IImportExcelDataAction action)
    {
        // The action exposes no expressions to check.
        return Enumerable.Empty<ExpressionWithContext>();
    }

    public override IEnumerable<VariableUsage> GetUsedVariables(IImportExcelDataAction action)
    {
        return new List<VariableUsage>
        {
            new VariableUsage(action.FileVariableName, newName => action.FileVariableName = newName)
        };
    }
}
