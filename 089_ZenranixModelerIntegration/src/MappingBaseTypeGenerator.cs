/*
 * Builds a text table that gives, for each element reached by a mapping document's mapping
 * elements, its path without types and a type denotation. Generate walks the root mapping elements
 * and, depth-first, the children of object mappings. It finds each path's element from the
 * schema's root element and inserts it, together with its enclosing object-type containers, into a
 * dictionary keyed by path. The dictionary is then written out as path||type entries joined by
 * newlines. A path met again with a different denotation keeps its first entry and is recorded in
 * DuplicatePaths, which only Generate fills.
 */
using System.Collections.Generic;
using System.Text;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    internal class MappingBaseTypeGenerator
    {
        private const string PATH_AND_TYPE_SEPARATOR = "||";
        private const string ENTRY_SEPARATOR = "\n";
        private const string IGNORE_TYPE_DENOTATION = "*";

        public MappingBaseTypeGenerator(MappingDocument mappingDocument)
        {
            this.mappingDocument = mappingDocument;
            this.table = new Dictionary<string, string>();
            this.duplicatePaths = new List<string>();
        }

        /// <summary>
        /// Paths found with two different type denotations. A path is added again each time another
        /// conflicting insert happens, and the list stays empty until Generate has run.
        /// </summary>
        public ReadOnlyList<string> DuplicatePaths 
        { 
            get { return EnumerableUtil.ReadOnly<string>(this.duplicatePaths); }
        }

        public string Generate()
        {
            // An invalid schema yields an empty table without walking the mapping at all.
            if (!this.mappingDocument.HasValidSchema())
            {
                return string.Empty;
            }

            IElement rootElement = this.mappingDocument.GetRootElement();
            this.GenerateTableEntries(this.mappingDocument.RootMappingElements, rootElement);

            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> kvp in this.table)
            {
                // The separator goes only between entries, so two entries give "a||x\nb||*" with
                // no trailing newline.
                if (sb.Length != 0)
                {
                    sb.Append(ENTRY_SEPARATOR);
                }
                sb.Append(kvp.Key);
                sb.Append(PATH_AND_TYPE_SEPARATOR);
                sb.Append(kvp.Value);
            }

            return sb.ToString();
        }

        private void GenerateTableEntries(IEnumerable<IMappingElement> mappingElements, IElement rootElement)
        {
            foreach (var mappingElement in mappingElements)
            {
                IElement element = rootElement.FindElement(mappingElement.Path);

                this.InsertIntoTable(element);

                IObjectMappingElement objectMappingElement = mappingElement as IObjectMappingElement;
                if (objectMappingElement != null)
                {
                    // The recursion is depth-first, so a parent mapping's element is inserted
                    // before those of its children.
                    this.GenerateTableEntries(objectMappingElement.Children, rootElement);
                }
            }
        }

        private void InsertIntoTable(IElement element)
        {
            string path = element.Path.ToStringIgnoreTypes();
            string denotation = this.GetTypeDenotation(element);

            // A repeated path is never added twice. An equal denotation is accepted silently,
            // while a different one only marks the conflict and the first value stays.
            if (this.table.ContainsKey(path))
            {
                if (this.table[path] != denotation)
                {
                    this.duplicatePaths.Add(path);
                }

                return;
            }

            // Object-type containers are inserted before the element itself, so every object
            // ancestor of a mapped element gets its own entry even when no mapping names it. The
            // recursion stops at a container that is null, not an object, or already in the table.
            IElement parentElement = element.Container;
            if (parentElement != null && parentElement.IsObjectType)
            {
                this.InsertIntoTable(parentElement);
            }

            this.table.Add(path, denotation);
        }

        private string GetTypeDenotation(IElement element)
        {
            if (element.IsObjectType)
            {
                string elementType = element.SourceSchemaType.XmlQualifiedName.ToString();
                if (!string.IsNullOrEmpty(elementType))
                {
                    return elementType;
                }

                // The assumption is that any object is defined with a named complexType in the schema 
                // therefor it will have some type name: namespace * name
                // In the special case of Google search: most complexTypes are actually anonymous, 
                // so these elements do not have a type name. In that case we just use *: ignore the type
                return IGNORE_TYPE_DENOTATION;
            }

            // Non-object elements always get the ignore marker, never a type name.
            return IGNORE_TYPE_DENOTATION;
        }

        private readonly MappingDocument mappingDocument;
        private readonly Dictionary<string, string> table;
        private readonly List<string> duplicatePaths;
    }
}
