/*
 * Identifies an Excel sheet by its name inside a template and keeps the template identifier to
 * expose it as DocumentId. It can be parsed from stored text with module and template parent
 * parts.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
namespace Zenranix.Modeler.ExcelDataImporter.Model
{
    [UIName("Excel sheet")]
    public class ExcelSheetIdentifier : IdentifierWithParent<ExcelSheetIdentifier, ExcelSheet, Template>, IMappingSourceIdentifier
    {
        private TemplateIdentifier _template;

        public ExcelSheetIdentifier(TemplateIdentifier templateId, string name) : base(templateId, name)
        {
            _template = templateId;
        }

        public INamedDocumentIdentifier DocumentId {
          get
          {
              return _template;
          }
        }
        
        /// <summary>
        /// For a sheet named Customers in a document named Import, this gives 'Customers' in
        /// 'Import'.
        /// </summary>
        public string DisplayName => $"'{Name}' in '{DocumentId.Name}'";

        [FromStorage]
        public static new ExcelSheetIdentifier FromString(string text)
        {
            return Zenranix.Modeler.Common.Identifier.FromString<ExcelSheetIdentifier>(text, typeof(ModuleIdentifier), typeof(TemplateIdentifier));
        }

        protected override IEnumerable<ExcelSheet> GetObjectsInSameScope(Template parent)
        {
            // Only Excel sheets among the template's mapping sources are candidates, so a CSV
            // sheet with the same name is ignored.
            return parent.MappingSources.OfType<ExcelSheet>();
        }
    }
}
