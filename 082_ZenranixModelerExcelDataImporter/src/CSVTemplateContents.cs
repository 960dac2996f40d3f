/*
 * Holds the single CSV sheet of a template. The constructor creates it under the name CsvSheet,
 * and MappingSources exposes it as a one-item sequence.
 */
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using System.Collections.Generic;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ExcelDataImporter.Model
{
    [ModelClass("ExcelDataImporter", "CSVTemplateContents", SdkName = "ExcelDataImporter$CSVTemplateContents")]
    public sealed class CSVTemplateContents : TemplateContents
    {
        private readonly UndoAware<CSVSheet> _sheet;
        public CSVTemplateContents(Template container)
            : base(container)
        {
            _sheet = new UndoAware<CSVSheet>(this, new CSVSheet(this, "CsvSheet"));
        }
        
        [ModelProperty("Sheet", RetentionType.Internal, SdkName = "sheet", IsPublic = true)]
        public CSVSheet Sheet
        {
            get { return _sheet.Value; }
            // Null is refused. A replacement sheet is stored and then given these contents as its
            // container.
            set { if (value == null) throw new System.ArgumentNullException("value"); _sheet.Value = value; value.Container = this; }
        }
        public override IEnumerable<IMappingSource> MappingSources
        {
            get
            {
                // A fresh array is made on each read and always holds the current sheet, never
                // more than one.
                return new[] { Sheet };
            }
        }
    }
}
