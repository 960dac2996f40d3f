/*
 * Wraps an OData v3 IEdmEntityContainer behind IEdmxEntityContainer and exposes its entity sets as
 * EdmxEntitySetV3 wrappers. EntitySets is a deferred query that builds new wrappers each time it
 * is enumerated. For that reason ToString, Equals and GetHashCode delegate to the wrapped
 * container, so they don't depend on which wrapper instance is used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility;
using Microsoft.Data.Edm;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
    /// <inheritdoc />
    public class EdmxEntityContainerV3 : IEdmxEntityContainer
    {
        [NotNull]
        private readonly IEdmEntityContainer entityContainer;

        /// <summary>
        /// Initializes a new instance of the <see cref="EdmxEntityContainerV3"/> class.
        /// </summary>
        /// <param name="entityContainer">The entity container.</param>
        public EdmxEntityContainerV3([NotNull] IEdmEntityContainer entityContainer)
        {
            this.entityContainer = entityContainer;
        }

        /// <inheritdoc />
        public IEnumerable<IEdmxEntitySet> EntitySets =>
            from entitySet in entityContainer.EntitySets()
            select new EdmxEntitySetV3(entitySet);

        /// <inheritdoc />
        public override string ToString()
        {
            return entityContainer.ToString();
        }

        public override bool Equals(object obj)
        {
            // Only another EdmxEntityContainerV3 can match; a raw IEdmEntityContainer or null
            // falls through to false.
            if (obj is EdmxEntityContainerV3 edmx)
            {
                return entityContainer.Equals(edmx.entityContainer);
            }

            return false;
        }

        public override int GetHashCode()
        {
            return entityContainer.GetHashCode();
        }
    }
}
