/*
 * Key for the associations built during domain model generation, equal when the parent entity and
 * the element's qualified name are both equal. Its hash code matches this equality, so it works as
 * a dictionary key.
 */
using System.Xml;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Integration
{
    internal class XsdAssociation
    {
        private readonly IEntity parentEntity;
        private readonly XmlQualifiedName qname;

        public XsdAssociation(IEntity parentEntity, XmlQualifiedName qname)
        {
            this.parentEntity = parentEntity;
            this.qname = qname;
        }

        private bool Equals(XsdAssociation other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return Equals(other.parentEntity, parentEntity) && Equals(other.qname, qname);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact type check makes instances of subclasses never equal to this type.
            if (obj.GetType() != typeof(XsdAssociation)) return false;
            return Equals((XsdAssociation)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Null members hash to 0; the parent's hash is multiplied by 397 and XORed with
                // the name's hash, and unchecked lets the product wrap around on overflow.
                return ((parentEntity != null ? parentEntity.GetHashCode() : 0) * 397) ^ (qname != null ? qname.GetHashCode() : 0);
            }
        }
    }
}
