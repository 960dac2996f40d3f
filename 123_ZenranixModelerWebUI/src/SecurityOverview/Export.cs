/*
 * Builds an Excel workbook with four sheets that summarize security settings: member access,
 * entity access, document access and module roles. The ExcelExportFormat constructor creates each
 * sheet and writes its bold header row. Callers then pass export entries to the Add overloads,
 * which append rows through ExcelExportSheet.AddRow and fill them left to right with
 * ExcelExportRow.AddCell. A cell's column is set only by call order, so each Add overload must
 * write its cells in the same order as its sheet's headers. Write serializes the finished workbook
 * to a stream, and Dispose releases it.
 */
using System;
using System.IO;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility.Versioning;
using NPOI.XSSF.UserModel;

namespace Zenranix.Modeler.WebUI.SecurityOverview
{
    public class ExcelExportFormat : IExportFormat, IDisposable
    {
        /// <summary>
        /// All four sheet wrappers create their sheets and rows in this one workbook. Being
        /// internal, it can also be reached directly from the same assembly.
        /// </summary>
        internal readonly XSSFWorkbook workbook = new();
        private readonly ExcelExportSheet membersSheet;
        private readonly ExcelExportSheet moduleSheet;
        private readonly ExcelExportSheet documentSheet;
        private readonly ExcelExportSheet entitySheet;

        public ExcelExportFormat()
        {
            // Sheets are created in this order (members, entity, document, module), which sets
            // their tab order in the workbook. The order of the fields above has no effect.
            membersSheet = new ExcelExportSheet(workbook, Localizations.I18n("Members access"));
            entitySheet = new ExcelExportSheet(workbook, Localizations.I18n("Entity access"));
            documentSheet = new ExcelExportSheet(workbook, Localizations.I18n("Document access"));
            moduleSheet = new ExcelExportSheet(workbook, Localizations.I18n("Module roles"));

            // Eleven member columns. Add(EntityExportEntry) writes eleven cells per member in
            // exactly this order, so a header inserted here needs a matching AddCell at the same
            // position there.
            membersSheet.AddHeaderCell(Localizations.I18n("User role"));
            membersSheet.AddHeaderCell(Localizations.I18n("Module"));
            membersSheet.AddHeaderCell(Localizations.I18n("Entity"));
            membersSheet.AddHeaderCell(Localizations.I18n("Member"));
            membersSheet.AddHeaderCell(Localizations.I18n("Kind"));
            membersSheet.AddHeaderCell(Localizations.I18n("Type"));
            membersSheet.AddHeaderCell(Localizations.I18n("XPath"));
            membersSheet.AddHeaderCell(Localizations.I18n("XPath caption"));
            membersSheet.AddHeaderCell(Localizations.I18n("Access"));
            membersSheet.AddHeaderCell(Localizations.I18n("Anonymous role"));
            membersSheet.AddHeaderCell(Localizations.I18n("Administrator role"));

            moduleSheet.AddHeaderCell(Localizations.I18n("User role"));
            moduleSheet.AddHeaderCell(Localizations.I18n("Module"));
            moduleSheet.AddHeaderCell(Localizations.I18n("Module role"));
            moduleSheet.AddHeaderCell(Localizations.I18n("Anonymous role"));
            moduleSheet.AddHeaderCell(Localizations.I18n("Administrator role"));

            // Document type comes before User role on this sheet, and Add(DocumentExportEntry)
            // writes its first two cells in that same order.
            documentSheet.AddHeaderCell(Localizations.I18n("Document type"));
            documentSheet.AddHeaderCell(Localizations.I18n("User role"));
            documentSheet.AddHeaderCell(Localizations.I18n("Module"));
            documentSheet.AddHeaderCell(Localizations.I18n("Document"));
            documentSheet.AddHeaderCell(Localizations.I18n("Anonymous role"));
            documentSheet.AddHeaderCell(Localizations.I18n("Administrator role"));

            // Nine columns, matching the entity row that Add(EntityExportEntry) writes.
            entitySheet.AddHeaderCell(Localizations.I18n("User role"));
            entitySheet.AddHeaderCell(Localizations.I18n("Module"));
            entitySheet.AddHeaderCell(Localizations.I18n("Entity"));
            entitySheet.AddHeaderCell(Localizations.I18n("Can create"));
            entitySheet.AddHeaderCell(Localizations.I18n("Can delete"));
            entitySheet.AddHeaderCell(Localizations.I18n("XPath"));
            entitySheet.AddHeaderCell(Localizations.I18n("XPath caption"));
            entitySheet.AddHeaderCell(Localizations.I18n("Anonymous role"));
            entitySheet.AddHeaderCell(Localizations.I18n("Administrator role"));

            // Title, creator and description go into the file's core properties. The creator
            // appends the modeler version to the localized product name.
            workbook.GetProperties().CoreProperties.Title = Localizations.I18n("Security Overview");
            workbook.GetProperties().CoreProperties.Creator = Localizations.I18n("Zenranix Studio Pro ") + ModelerVersion.GetVersion();
            workbook.GetProperties().CoreProperties.Description = Localizations.I18n("An overview of your application's access rules and document access.");
        }

        /// <summary>
        /// Serializes the workbook as it stands now. Rows added after this call are not in the
        /// stream unless Write is called again.
        /// </summary>
        public void Write(FileStream stream)
        {
            workbook.Write(stream, false);
        }

        /// <summary>
        /// Writes one module-sheet row per (module, module role) pair and repeats the user role and
        /// its two flags on each row. An entry with no module roles produces no rows.
        /// </summary>
        public void Add(ModuleRoleExportEntry data)
        {
            foreach (var moduleRole in data.ModuleRoles)
            {
                var module = moduleRole.Item1;
                var role = moduleRole.Item2;
                var row = moduleSheet.AddRow();

                row.AddCell(data.UserRole);
                row.AddCell(module);
                row.AddCell(role);
                row.AddCell(data.IsAnonymousRole);
                row.AddCell(data.IsAdminRole);
            }
        }

        /// <summary>
        /// Writes one row per user-role tuple. Here the anonymous and administrator flags come from
        /// each tuple rather than from the entry, so they can differ between rows of the same
        /// document.
        /// </summary>
        public void Add(DocumentExportEntry data)
        {
            foreach (var role in data.UserRoles)
            {
                var userRole = role.Item1;
                var isAnonymousRole = role.Item2;
                var isAdminRole = role.Item3;

                var row = documentSheet.AddRow();

                row.AddCell(data.DocumentType);
                row.AddCell(userRole);
                row.AddCell(data.Module);
                row.AddCell(data.DocumentName);
                row.AddCell(isAnonymousRole);
                row.AddCell(isAdminRole);
            }
        }

        /// <summary>
        /// One entry feeds two sheets: at most one entity row, plus one members row per member. The
        /// role, module, entity, XPath and flags are repeated on every member row.
        /// </summary>
        public void Add(EntityExportEntry data)
        {
            // For example, with CanCreate and CanDelete both false, no entity row is written, but
            // the member rows below are still added.
            if (data.CanCreate || data.CanDelete)
            {
                var row = entitySheet.AddRow();

                row.AddCell(data.UserRole);
                row.AddCell(data.Module);
                row.AddCell(data.Entity);
                row.AddCell(data.CanCreate);
                row.AddCell(data.CanDelete);
                row.AddCell(data.XPath);
                row.AddCell(data.XPathCaption);
                row.AddCell(data.IsAnonymousRole);
                row.AddCell(data.IsAdminRole);
            }
                        
            foreach (var member in data.Members)
            {
                var row = membersSheet.AddRow();

                row.AddCell(data.UserRole);
                row.AddCell(data.Module);
                row.AddCell(data.Entity);
                row.AddCell(member.MemberName);
                row.AddCell(member.Kind);
                row.AddCell(member.Type);
                row.AddCell(data.XPath);
                row.AddCell(data.XPathCaption);
                row.AddCell(member.Access);
                row.AddCell(data.IsAnonymousRole);
                row.AddCell(data.IsAdminRole);
            }
        }

        public void Dispose()
        {
            workbook?.Dispose();
            GC.SuppressFinalize(this);
        }
    }

    public class ExcelExportSheet
    {
        private readonly NPOI.SS.UserModel.ISheet worksheet;
        private readonly NPOI.SS.UserModel.IRow header;
        private int headerCellIndex = 0;
        /// <summary>
        /// Starts at 1 because the constructor reserves row 0 for the header.
        /// </summary>
        private int rowIndex = 1;

        public ExcelExportSheet(NPOI.SS.UserModel.IWorkbook workbook, string name)
        {
            worksheet = workbook.CreateSheet(Localizations.I18n(name));
            header = worksheet.CreateRow(0);
        }

        /// <summary>
        /// Writes the name in bold at the next header column and fixes that column's width to
        /// 4320/256, about 16.9 characters. The width stays the same whatever the content.
        /// </summary>
        public void AddHeaderCell(string name)
        {
            var cell = header.CreateCell(headerCellIndex);

            // Bold cell
            var boldFont = new XSSFFont { IsBold = true };
            var boldText = new XSSFRichTextString();
            boldText.Append(Localizations.I18n(name), boldFont);
            cell.SetCellValue(boldText);

            // Force proper column width
            worksheet.SetColumnWidth(headerCellIndex, 4320); // Width is in 256ths of a character width

            headerCellIndex++;
        }

        /// <summary>
        /// Rows on a sheet are filled top to bottom without gaps. Each returned wrapper starts its
        /// own cell cursor at column 0.
        /// </summary>
        public ExcelExportRow AddRow()
        {
            var row = worksheet.CreateRow(rowIndex);
            rowIndex++;

            return new ExcelExportRow(row);
        }
    }

    public class ExcelExportRow
    {
        private NPOI.SS.UserModel.IRow row;
        private int cellIndex = 0;

        public ExcelExportRow(NPOI.SS.UserModel.IRow row)
        {
            this.row = row;
        }

        public void AddCell(string value)
        {
            var cell = row.CreateCell(cellIndex);
            cell.SetCellValue(value);

            cellIndex++;
        }

        /// <summary>
        /// Stores the value as localized text, not as a boolean cell type, so the sheet shows the
        /// translated words for true and false.
        /// </summary>
        public void AddCell(bool value)
        {
            var cell = row.CreateCell(cellIndex);
            cell.SetCellValue(value ? Localizations.I18n("true") : Localizations.I18n("false"));

            cellIndex++;
        }
    }
}
