/*
 * Describes a named schema type with an optional base type, a derivation method, attributes,
 * facets and a content element. DerivesFrom follows the BaseType chain upward. Subtypes are found
 * the other way round, by scanning every type in the owning schema for ones that derive from this
 * one. IsInheritance turns these into one question: is there more than one concrete type to choose
 * from?
 */
namespace Zenranix.Modeler.Integration
{
    using System.Collections.Generic;
    using System.Linq;

    public class SchemaType : SchemaBaseElement, ISchemaType
    {
        public SchemaType(Schema schema, string xmlQualifiedName)
            : base(schema, xmlQualifiedName)
        {
            this.Attributes = new List<ISchemaAttribute>();
            this.Facets = new List<ISchemaFacet>();
        }

        public bool IsAbstract { get; set; }

        public ISchemaType BaseType { get; set; }

        public SchemaTypeDerivationMethod DerivedBy { get; set; }

        public bool HasSimpleContent { get; set; }

        public PrimitiveType SimpleType { get; set; }

        public ISchemaElement SchemaElement { get; set; }
        public IList<ISchemaAttribute> Attributes { get; }
        public IList<ISchemaFacet> Facets { get; }

        IEnumerable<ISchemaType> GetSelfAndSubTypes()
        {
            yield return this;
            // Excludes this type itself, because DerivesFrom is true for self. Each call scans all
            // schema types and walks each one's base chain.
            var subTypes = this.Schema.SchemaTypes.Where(t => !Equals(this, t) && t.DerivesFrom(this));
            foreach (var s in subTypes)
            {
                yield return s;
            }
        }

        public IList<ISchemaType> GetNonAbstractSelfAndSubTypes()
        {
            return this.GetSelfAndSubTypes().Where(t => !t.IsAbstract).ToList();
        }

        /// <summary>
        /// Recomputed on every read. Abstract A with concrete subtypes B and C gives a count of 2,
        /// so true; a concrete A with no subtypes gives 1, so false.
        /// </summary>
        public bool IsInheritance => this.GetNonAbstractSelfAndSubTypes().Count > 1;

        /// <summary>
        /// Reflexive: a type derives from itself. Otherwise it climbs one base type per call until
        /// a match or a null BaseType.
        /// </summary>
        public bool DerivesFrom(ISchemaType type)
        {
            if (Equals(this, type))
            {
                return true;
            }

            if (this.BaseType is null)
            {
                return false;
            }

            return this.BaseType.DerivesFrom(type);
        }

        public override string DebuggerDisplay
        {
            get
            {
                var result = base.DebuggerDisplay;
                if (this.Attributes.Any())
                {
                    result += $" Attributes={this.Attributes.Count}";
                }

                if (this.HasSimpleContent)
                {
                    result += $" SimpleType={this.SimpleType}";
                }

                if (this.BaseType is not null)
                {
                    // Uses the base type's own label, so the whole base chain appears nested.
                    result += " BaseType=" + this.BaseType.DebuggerDisplay;
                }

                return result;
            }
        }
    }
}
