/*
 * Adapts an OData v3 IEdmEntitySet to IEdmxEntitySet. Name is read straight through, and each
 * ElementType access wraps the set's type in a new EdmxEntityTypeV3. Equality and hashing are
 * delegated to the wrapped set, so two wrappers of one set compare equal.
 */
using Zenranix.Modeler.Utility;
using Microsoft.Data.Edm;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
    internal class EdmxEntitySetV3 : IEdmxEntitySet
    {
        [NotNull]
        private readonly IEdmEntitySet entitySet;

        /// <summary>
        /// Initializes a new instance of the <see cref="EdmxEntitySetV3"/> class.
        /// </summary>
        /// <param name="entitySet">The entity set.</param>
        public EdmxEntitySetV3([NotNull] IEdmEntitySet entitySet)
        {
            this.entitySet = entitySet;
        }

        /// <inheritdoc />
        public string Name => entitySet.Name;

        /// <inheritdoc />
        public IEdmxEntityType ElementType => new EdmxEntityTypeV3(entitySet.ElementType);

        /// <inheritdoc />
        public override string ToString()
        {
            return entitySet.ToString();
        }

        public override bool Equals(object obj)
        {
            // A null or differently typed argument fails the pattern and returns false.
            if (obj is EdmxEntitySetV3 edmx)
            {
                return entitySet.Equals(edmx.entitySet);
            }

            return false;
        }

        public override int GetHashCode()
        {
            return entitySet.GetHashCode();
        }
    }
}
