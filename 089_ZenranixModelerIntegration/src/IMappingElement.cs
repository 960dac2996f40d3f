/*
 * Contract for one node of a mapping tree, and IObjectMappingElement extends it with composite
 * behaviour. Each node carries display strings for showing the node, its name and exposed name,
 * and separate paths for the generic, JSON, XML and former layouts. It also holds occurrence
 * bounds, nillability, and links back to its direct parent and its owning mapping document. Nodes
 * are bound to schema elements through SetElement. They can be checked against a root element,
 * searched by path, cleared, printed for debugging, or projected into other values.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Integration
{
    [ModelInterface("Mappings", "MappingElement")]
    public interface IMappingElement : IDocumentObject, ICheckable
    {
        string DisplayName { get; }
        string DisplayNamespace { get; }
        string DisplayType { get; }
        string DisplayTypeNamespace { get; }
        string DisplayNameAndType { get; }
        string DisplayPath { get; }
        string DisplayMinOccurs { get; }
        string DisplayMaxOccurs { get; }
        string DisplayOccurrence { get; }
        string DisplayMapAutomaticallyName { get; }

        void SetElement(IElement element);

        bool IsImport { get; }

        /// <summary>
        /// ElementType is settable and sits beside the read-only MappingType, which is documented
        /// below as the JSON or XML type.
        /// </summary>
        ElementType ElementType { get; set; }

        /// <summary>
        ///  The json/xml type. For a non-composite element: XML: primitive simple type; JSON: value|array.
        ///                      For an ObjectMappingElement composite type: object|array.
        /// </summary>
        MappingType MappingType { get; }

        bool IsChoiceType { get; }
        bool IsInheritanceType { get; }
        bool IsChoiceOrInheritanceType { get; }

        string Name { get; }
        string ExposedName { get; set; }

        IElementPath Path { get; }

        /// <summary>
        /// JsonPath, XmlPath and OldPath each have a setter, while Path is read-only, so the
        /// format-specific and previous paths can be rewritten without touching Path.
        /// </summary>
        IElementPath JsonPath { get; set; }

        IElementPath XmlPath { get; set; }

        IElementPath OldPath { get; set; }

        /// <summary>
        /// MinOccurs and MaxOccurs are plain ints, and GetIsMany and IsOptional give read-only
        /// answers beside them.
        /// </summary>
        int MinOccurs { get; set; }

        int MaxOccurs { get; set; }

        bool Nillable { get; set; }

        bool IsOptional { get; }

        bool Persistable { get; }

        bool GetIsMany();

        /// <summary>
        /// Return the direct object mapping element parent of this mapping element
        /// </summary>
        IObjectMappingElement DirectParent { get; }

        IMappingElement FindMappingElement(IElementPath path);
        /// <summary>
        /// Returns a bool and also reports findings into the given problems collection. The root
        /// element is passed in so that the node can be compared against the schema tree.
        /// </summary>
        bool CheckAgainstSchema(IProblems problems, IElement rootElement);
        bool IsMapped();
        /// <summary>
        /// The recurse flag chooses whether clearing stops at this node or also goes on to its
        /// descendants.
        /// </summary>
        void Clear(bool recurse);
        [UsedImplicitly]
        string DebuggerPrint { get; }
        IMappingDocument MappingDocument { get; }
        void Print(StringBuilder sb, int level);    // Only kept to generate command line usefull debug output structur
        /// <summary>
        /// Despite its parameter name, the function turns each visited element into a T rather than
        /// filtering it, and the results come back as a sequence.
        /// </summary>
        IEnumerable<T> Select<T>(Func<IMappingElement, T> predicate);
    }
}
