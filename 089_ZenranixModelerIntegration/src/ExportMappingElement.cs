/*
 * Base for all export mapping nodes: it keeps the schema occurrence bounds, the nillable flag and
 * undoable documentation, and declares the lookup, checking and equivalence operations that
 * subclasses implement. A maxOccurs of -1 means unbounded, which IsMany and Occurrence both
 * handle. FindEquivalentChildElement matches a schema element to a child of a container through
 * the subclasses' IsEquivalentTo.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration
{
    [FocusObject]
    [ModelClass("ExportMappings", "MappingElement")]
    public abstract class ExportMappingElement : DocumentObject<IExportMappingElementContainer>, IDocumentedObject
    {
        int minOccurs;
        int maxOccurs;
        bool nillable;
        readonly UndoAware<string> documentation;

        protected ExportMappingElement(IExportMappingElementContainer container, int minOccurs, int maxOccurs, bool nillable) : base(container)
        {
            this.minOccurs = minOccurs;
            this.maxOccurs = maxOccurs;
            this.nillable = nillable;
            // Documentation starts as an empty string and is changed only through the undoable
            // Documentation setter.
            documentation = new UndoAware<string>(this, "");
        }

        [ModelProperty("MinOccurs", RetentionType.Immutable)]
        [System.ComponentModel.Browsable(false)]
        public int MinOccurs
        {
            get { return minOccurs; }
            internal set
            {
                minOccurs = value;
            }
        }

        [ModelProperty("MaxOccurs", RetentionType.Immutable)]
        [System.ComponentModel.Browsable(false)]
        public int MaxOccurs
        {
            get { return maxOccurs; }

            internal set
            {
                maxOccurs = value;
            }
        }
        [System.ComponentModel.Browsable(false)]
        public bool IsMany
        {
            // -1 stands for unbounded, so 0..-1 and 0..5 both count as many, while 0..1 does not.
            get { return maxOccurs == -1 || maxOccurs > 1; }
        }
        [System.ComponentModel.Category("XSD")]
        public string Occurrence
        {
            // Shows a single number when both bounds are equal. For example, 1 and 1 give "1", 0
            // and -1 give "0..*", and 0 and 3 give "0..3".
            get { return (minOccurs != maxOccurs) ? (minOccurs + ".." + (maxOccurs == -1 ? "*" : maxOccurs.ToString())) : minOccurs.ToString(); }
        }

        [ModelProperty("Nillable", RetentionType.Immutable)]
        [System.ComponentModel.Category("XSD")]
        public bool Nillable
        {
            get { return nillable; }

            internal set
            {
                nillable = value;
            }
        }

        [System.ComponentModel.Category("Common")]
        public string Documentation
        {
            get
            {
                return documentation.Value;
            }

            set
            {
                UndoManager.PropDo(this, "documentation", delegate
                                                              {
                                                                  documentation.Value = value;
                                                              });
            }
        }

        virtual internal bool CheckAgainstSchema(Element element)
        {
            // An element matches only when both occurrence bounds and the nillable flag are
            // exactly equal.
            if (element.MinOccurs != minOccurs || element.MaxOccurs != maxOccurs || element.Nillable != Nillable)
            {
                return false;
            }
            return true;
        }

        internal static bool CheckType(DataType domainType, DataType xmlType)
        {
            // A domain type of unknown kind is accepted without further comparison.
            if (domainType.Kind == DataTypeKind.Unknown)
            {
                return true;
            }

            if (domainType.CanBeUsedAs(xmlType))
            {
                return true;
            }

            return false;
        }

        internal abstract ExportMappingNamedElement FindElementByPath(ElementPath path);

        internal abstract bool IsEverythingMapped();
        internal abstract void Check(Problems problems);

        public abstract bool IsEquivalentTo(Element exportElement);

        public static ExportMappingElement FindEquivalentChildElement(IExportMappingElementContainer mappingContainer, Element element)
        {
            // A null container yields null rather than an exception.
            if (mappingContainer == null)
            {
                return null;
            }

            return mappingContainer.Children.FirstOrDefault(mappingElement => mappingElement.IsEquivalentTo(element));
        }
    }
}
