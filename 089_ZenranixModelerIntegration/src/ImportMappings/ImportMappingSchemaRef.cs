/*
 * ImportMappingSchemaRef is the abstract source of a mapping's XML schema; subclasses resolve the
 * root element, validate and report usages.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration.ImportMappings
{
    [ModelClass("ImportMappings", "ImportMappingSchemaRef")]
    public abstract class ImportMappingSchemaRef : DocumentObject<ImportMapping>
    {
        public ImportMappingSchemaRef(ImportMapping container) : base(container)
        {
        }

        public abstract void CollectUsages(Common.Usages usages);
        /// <summary>
        /// A false result makes ImportMapping.Check stop before its schema-dependent checks.
        /// </summary>
        public abstract bool Check(Common.Problems problems);
        public abstract bool HasValidSchema();
        public abstract Element GetRootElement();
    }
}
