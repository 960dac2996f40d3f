/*
 * Builds a text table that maps element paths, written without types, to a type denotation for
 * every element that an import mapping refers to, and records paths found with conflicting
 * denotations. Generate first checks the mapping's schema, then GenerateTableEntries walks the
 * mapping element tree recursively. It resolves each element against the schema root and passes it
 * to InsertIntoTable, which adds object-type ancestors before the element itself. The table and
 * the duplicate list belong to the instance and are never cleared, so a second Generate call finds
 * the earlier entries already present.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenranix.Modeler.Integration.XmlSchemas;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
	class ImportBaseTypeTableGenerator
    {
        private const string PATH_AND_TYPE_SEPARATOR = "||";
        private const string ENTRY_SEPARATOR = "\n";
        /// <summary>
        /// Denotation for any non-object element, and for an object element whose schema type name
        /// is empty.
        /// </summary>
        private const string IGNORE_TYPE_DENOTATION = "*";
        private readonly ImportMapping mapping;
        private readonly Dictionary<string, string> table;
        /// <summary>
        /// A path is added each time it comes back with a different denotation, so it can appear
        /// more than once.
        /// </summary>
        private readonly List<string> duplicatePaths;

        public ImportBaseTypeTableGenerator(ImportMapping mapping)
        {
            this.mapping = mapping;
            table = new Dictionary<string, string>();
            duplicatePaths = new List<string>();
        }

        public ReadOnlyList<string> DuplicatePaths
        {
            get { return duplicatePaths.ReadOnly(); }
        }

        public string Generate()
        {
            // An invalid schema yields an empty string and leaves the table and the duplicate list
            // untouched.
            if (!mapping.HasValidSchema() || !mapping.CheckAgainstXsd())
            {
                return string.Empty;
            }
            var rootElement = mapping.GetRootElement();
            GenerateTableEntries(mapping.Elements, rootElement);

            var sb = new StringBuilder();
            foreach (var entry in table)
            {
                // The separator goes before every entry except the first, so with paths P1 and P2
                // the output is "P1||T1\nP2||*" with no trailing newline.
                if (sb.Length != 0)
                {
                    sb.Append(ENTRY_SEPARATOR);
                }
                sb.Append(entry.Key);
                sb.Append(PATH_AND_TYPE_SEPARATOR);
                sb.Append(entry.Value);
            }
            return sb.ToString();
        }

        private void GenerateTableEntries(IEnumerable<ImportMappingElement> elements, Element rootElement)
        {
            foreach (var element in elements)
            {
                InsertIntoTable(rootElement.FindElementByPath(element.Path));
                // Only object elements have mapping children, so the recursion stops at every
                // other kind of element.
                if (element is ImportMappingObjectElement)
                {
                    GenerateTableEntries(((ImportMappingObjectElement) element).GetChildren<ImportMappingElement>(), rootElement);
                }
            }
        }

        private void InsertIntoTable(Element element)
        {
            var elementPath = element.Path.ToStringIgnoreTypes();
            var typeDenotation = GetTypeDenotation(element);
            // The first denotation stored for a path wins; a later, different one is only recorded
            // as a duplicate.
            if (table.ContainsKey(elementPath))
            {
                if (table[elementPath] != typeDenotation)
                {
                    duplicatePaths.Add(elementPath);
                }
                return;
            }
            var parent = element.Container;
            // Ancestors are inserted first, so they come before their descendants. The climb stops
            // at a null container, at a non-object container or at a path that is already in the
            // table.
            if (parent != null && parent.IsObjectType)
            {
                InsertIntoTable(parent);
            }
            table.Add(elementPath, typeDenotation);
        }

        private string GetTypeDenotation(Element element)
        {
            if (element.IsObjectType)
            {
                var type = element.SourceSchemaType.XmlQualifiedName.ToString();
                // For example, an object element whose schema type prints as "ns:Order" gets
                // "ns:Order", and an unnamed type gets "*".
                return string.IsNullOrEmpty(type) ? IGNORE_TYPE_DENOTATION : type;
            }
            return IGNORE_TYPE_DENOTATION;
        }
    }
}
