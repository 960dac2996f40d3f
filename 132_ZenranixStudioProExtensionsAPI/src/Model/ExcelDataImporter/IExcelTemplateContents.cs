/*
 * Template contents for Excel, holding an ordered list of sheets edited through Add, Remove and
 * InsertSheet.
 */
using System.Collections.Generic;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter
{
    public interface IExcelTemplateContents : ITemplateContents
    {
        IReadOnlyList<IExcelSheet> GetSheets();
        void AddSheet(IExcelSheet sheet);
        void RemoveSheet(IExcelSheet sheet);
        void InsertSheet(int index, IExcelSheet sheet);
    }
}
