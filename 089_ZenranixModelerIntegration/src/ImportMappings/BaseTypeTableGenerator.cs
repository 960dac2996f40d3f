/*
 * BaseTypeTableGenerator builds a text table from an import mapping that maps each mapped schema
 * element's path, ignoring types, to the element's type name. For elements that are not object
 * types it stores "*" instead of a type name. Paths that show up again with a different type
 * denotation are collected in DuplicatePaths, which ImportMapping.Check turns into errors. The
 * table and the duplicate list are filled by Generate and never cleared, so each use needs a new
 * generator.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenranix.Modeler.Integration.ImportMappings.MappingElements;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.ImportMappings
{
    // Base-type lookup table of an import mapping
    internal class BaseTypeTableGenerator
    {
        private const string PATH_AND_TYPE_SEPARATOR = "||";
        private const string ENTRY_SEPARATOR = "\n";
        private const string IGNORE_TYPE_DENOTATION = "*";

        private readonly ImportMapping mapping;
        private readonly Dictionary<string, string> table;
        private readonly List<string> duplicatePaths;

        public BaseTypeTableGenerator(ImportMapping mapping)
        {
            this.mapping = mapping;
            this.table = new Dictionary<string, string>();
            this.duplicatePaths = new List<string>();
        }

        public ReadOnlyList<string> DuplicatePaths
        {
            get { return duplicatePaths.ReadOnly(); }
        }

        public string Generate()
        {
            // With no usable schema, or a mapping that no longer matches its XSD, the table is
            // empty and nothing is recorded as duplicate.
            if (!mapping.HasValidSchema() || !mapping.CheckAgainstXsd())
                return string.Empty;

            var rootElement = mapping.GetRootElement();
            GenerateTableEntries(mapping.Elements, rootElement);

            var builder = new StringBuilder();
            // Each entry is written as "path||denotation" and entries are separated by newlines,
            // for example "Order||OrderType\nOrder|Amount||*".
            foreach (var pair in table)
            {
                if (builder.Length != 0)
                {
                    builder.Append(ENTRY_SEPARATOR);
                }

                builder.Append(pair.Key);
                builder.Append(PATH_AND_TYPE_SEPARATOR);
                builder.Append(pair.Value);
            }
            return builder.ToString();
        }

        private void GenerateTableEntries(IEnumerable<MappingElement> elements, Element rootElement)
        {
            foreach (var element in elements)
            {
                // Each mapping element's path is resolved against the schema's root element, and
                // object elements are walked recursively so that nested children also get entries.
                InsertIntoTable(rootElement.FindElementByPath(element.Path));
                if (element is MappingObjectElement)
                {
                    GenerateTableEntries(((MappingObjectElement)element).Children, rootElement);
                }
            }
        }

        private void InsertIntoTable(Element element)
        {
            string path = element.Path.ToStringIgnoreTypes();
            string typeDenotation = GetTypeDenotation(element);

            if (table.ContainsKey(path))
            {
                // A repeated path with the same denotation is ignored; a repeated path with a
                // different one is recorded, once for each such conflict.
                if (table[path] != typeDenotation)
                {
                    duplicatePaths.Add(path);
                }
            }
            else
            {
                // insert container first
                var container = element.Container;
                // Object-type containers are added before the element itself, recursively up the
                // chain, so every parent path has its own entry even when it was not mapped
                // directly.
                if (container != null && container.IsObjectType)
                {
                    InsertIntoTable(container);
                }

                table.Add(path, typeDenotation);
            }
        }

        private string GetTypeDenotation(Element element)
        {
            // Object types with a non-empty qualified name return that name; everything else falls
            // back to "*".
            if (element.IsObjectType)
            {
                string qualifiedName = element.QualifiedName.ToString();
                if (!string.IsNullOrEmpty(qualifiedName))
                {
                    return qualifiedName;
                }
            }
            return IGNORE_TYPE_DENOTATION;
        }
    }
}
