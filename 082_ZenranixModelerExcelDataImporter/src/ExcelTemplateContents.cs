/*
 * Holds a template's Excel sheets in an undo-aware list that starts empty. The same list serves
 * both as the public Sheets property and as the template's mapping sources.
 */
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using System.Collections.Generic;

namespace Zenranix.Modeler.ExcelDataImporter.Model
{
    [ModelClass("ExcelDataImporter", "ExcelTemplateContents", SdkName = "ExcelDataImporter$ExcelTemplateContents")]
    public sealed class ExcelTemplateContents : TemplateContents
    {
        private readonly UndoAwareList<ExcelSheet> sheets;
        public ExcelTemplateContents(Template container)
            : base(container)
        {
            this.sheets = new UndoAwareList<ExcelSheet>(this);
        }
        
        [ModelProperty("Sheets", RetentionType.Internal, SdkName = "sheets", IsPublic = true)]
        public IList<ExcelSheet> Sheets
        {
            get
            {
                return this.sheets;
            }
        }
        public override IEnumerable<IMappingSource> MappingSources
        {
            get
            {
                // The live list is returned, so an empty template has no mapping sources, and
                // added sheets show up at once.
                return Sheets;
            }
        }
    }
}
