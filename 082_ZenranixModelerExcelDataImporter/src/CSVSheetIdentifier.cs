/*
 * Identifies a CSV sheet by its name inside a template and keeps the template identifier to expose
 * it as DocumentId. It can be parsed from stored text with module and template parent parts.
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
    [UIName("CSV sheet")]
    public class CSVSheetIdentifier : IdentifierWithParent<CSVSheetIdentifier, CSVSheet, Template>, IMappingSourceIdentifier
    {
        private TemplateIdentifier _template;

        public CSVSheetIdentifier(TemplateIdentifier templateId, string name) : base(templateId, name)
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
        /// For a sheet named Orders in a document named Import, this gives 'Orders' in 'Import'.
        /// </summary>
        public string DisplayName => $"'{Name}' in '{DocumentId.Name}'";

        [FromStorage]
        public static new CSVSheetIdentifier FromString(string text)
        {
            return Zenranix.Modeler.Common.Identifier.FromString<CSVSheetIdentifier>(text, typeof(ModuleIdentifier), typeof(TemplateIdentifier));
        }

        protected override IEnumerable<CSVSheet> GetObjectsInSameScope(Template parent)
        {
            // Only CSV sheets among the template's mapping sources are candidates, so other source
            // kinds with the same name are ignored.
            return parent.MappingSources.OfType<CSVSheet>();
        }
    }
}
