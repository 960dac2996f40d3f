/*
 * Value type that pairs an entity with an XML qualified name, for use where two pairs must be
 * treated as the same key. Equality compares both parts, and the hash mixes both, so equal
 * instances always hash alike in dictionaries and sets.
 */
using Zenranix.Modeler.DomainModels;
using System.Xml;

namespace Zenranix.Modeler.Integration
{
	internal class SchemaAssociation
	{
                private readonly IEntity parentEntity;
                private readonly XmlQualifiedName qname;

                public SchemaAssociation(IEntity parentEntity, XmlQualifiedName qname)
                {
                        this.parentEntity = parentEntity;
                        this.qname = qname;
                }

                /// <summary>
                /// Typed comparison, reached from the public override only after null and foreign
                /// types are ruled out; static object.Equals treats two null fields as equal and
                /// calls the field's own Equals otherwise.
                /// </summary>
                private bool Equals(SchemaAssociation other)
                {
                        if (ReferenceEquals(null, other))
                        {
                                return false;
                        }

                        if (ReferenceEquals(this, other))
                        {
                                return true;
                        }

                        return Equals(other.parentEntity, parentEntity) && Equals(other.qname, qname);
                }

                public override bool Equals(object obj)
                {
                        if (ReferenceEquals(null, obj))
                        {
                                return false;
                        }

                        if (ReferenceEquals(this, obj))
                        {
                                return true;
                        }

                        // Exact type match, not an is-check, so an instance of a derived type
                        // never equals a SchemaAssociation even with the same fields.
                        if (obj.GetType() != typeof(SchemaAssociation))
                        {
                                return false;
                        }

                        return Equals((SchemaAssociation)obj);
                }

                public override int GetHashCode()
                {
                        unchecked
                        {
                                // The entity hash is multiplied by the odd constant 397 before the
                                // XOR so the two halves don't simply cancel; unchecked lets the
                                // product wrap on overflow instead of throwing, and a null part
                                // contributes 0.
                                return ((parentEntity != null ? parentEntity.GetHashCode() : 0) * 397) ^ (qname != null ? qname.GetHashCode() : 0);
                        }
                }
        }
}
