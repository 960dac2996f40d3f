/*
 * Reports consistency errors for import actions whose template points at sheets or entities that
 * can no longer be found. The action's template is resolved first. For Excel contents, each sheet
 * can yield at most one error: a missing sheet reference is checked first, and the entity is
 * checked only after that. For CSV contents, one error is yielded when the sheet has no entity
 * set. A missing or unresolved template, and any other contents type, produce an empty sequence.
 */
using Zenranix.DataImporter.Implementations.Constants;
using Zenranix.StudioPro.ExtensionsAPI.ConsistencyCheck;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter;
using System.ComponentModel.Composition;

namespace Zenranix.DataImporter.Implementations.CustomActivity.Validations
{
    [Export(typeof(ConsistencyCheckExtension<>))]
    public class MxCustomActivityConsistencyErrorChecker : ConsistencyCheckExtension<IImportExcelDataAction>
    {
        public override IEnumerable<ConsistencyError> Check(IImportExcelDataAction structure, IModel model)
        {
            // A null template or a failed resolve gives null here, which falls to the default case
            // and yields nothing.
            var templateContent = structure.Template?.Resolve()?.Contents;
            switch (templateContent)
            {
                case IExcelTemplateContents excelTemplateContents:
                    foreach (var sheet in excelTemplateContents.GetSheets())
                    {

                        // The entity is checked only when the sheet reference resolves, so each
                        // sheet produces at most one error.
                        if (sheet.Reference.Resolve() == null)
                        {
                            yield return new ConsistencyError(
                                structure,
                                "",
                                MxExceptionConstants.EX_MESSAGE_019_SHEET_CHECK,
                                MxExceptionConstants.EX_MESSAGE_019_SHEET_RESOLVE);
                        }
                        else if (sheet.Entity.Resolve() == null)
                        {
                            // The sheet's referenced name is inserted into the entity error
                            // message through string.Format.
                            var excelSheetName = (sheet.Reference as INameReference).ReferencedName;
                            yield return new ConsistencyError(
                                structure,
                                "",
                                MxExceptionConstants.EX_MESSAGE_019_SHEET_CHECK,
                                string.Format(MxExceptionConstants.EX_MESSAGE_019_ENTITY_RESOLVE, excelSheetName));
                        }

                    }
                    yield break;
                case ICSVTemplateContents csvTemplateContents:
                    // In this branch the entity is compared with null and is not resolved.
                    if (csvTemplateContents.Sheet.Entity == null)
                    {
                        yield return new ConsistencyError(
                                structure,
                                "",
                                MxExceptionConstants.EX_MESSAGE_019,
                                MxExceptionConstants.EX_MESSAGE_019_ENTITY_RESOLVE);
                    }
                    yield break;
                default:
                    break;
            }
        }
    }
}
