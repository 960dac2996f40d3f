/*
 * Pairs an entity with an XPath constraint held as text, with value equality over both parts so
 * instances can be compared or used as hash keys.
 */
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.XPathConstraints;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
    public class EntityAndConstraint
    {
        private readonly IEntity entity;
        private readonly string xPath;

        public EntityAndConstraint(IEntity entity, XPathConstraint xPath) : this(entity, xPath.Apply(x => x.ToString()))
        {
        }

        public EntityAndConstraint(IEntity entity, string xPath)
        {
            this.entity = entity;
            this.xPath = xPath;
        }

        public IEntity Entity => entity;

        public string XPath => xPath;

        public override bool Equals(object obj)
        {
            var other = obj as EntityAndConstraint;
            if (other == null)
            {
                return false;
            }
 
            if (other.Entity == null)
            {
                if (Entity != null)
                {
                    return false;
                }
            }
            else if (!other.Entity.Equals(Entity))
            {
                return false;
            }

            // A null XPath and an empty XPath count as equal, so a pair without a constraint
            // matches either form.
            if (string.IsNullOrEmpty(other.XPath))
            {
                if (!string.IsNullOrEmpty(XPath))
                {
                    return false;
                }
            }
            else if (!other.XPath.Equals(XPath))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Consistent with Equals: a null entity and a null or empty XPath both add nothing to the
        /// XOR. For example, two pairs with no entity and no constraint both hash to 0.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = 0;
            if (Entity != null)
            {
                hashCode ^= Entity.GetHashCode();
            }

            if (!string.IsNullOrEmpty(XPath))
            {
                hashCode ^= XPath.GetHashCode();
            }

            return hashCode;
        }
    }
}
