/*
 * Adapts a V3 entity container to the Edmx container interface. Entity sets are exposed as lazily
 * built wrappers that share the same model, while action imports and enum types are always empty
 * for this version. Equality and hashing defer to the wrapped container, so two wrappers over one
 * container compare equal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Microsoft.Data.Edm;
using Enumerable = System.Linq.Enumerable;

namespace Zenranix.Modeler.Integration.DataContract.Parsers.OData.V3
{
    internal class EdmxEntityContainerV3 : EdmxElementV3, IEdmxEntityContainer
    {
        [NotNull]
        private readonly IEdmEntityContainer entityContainer;

        public EdmxEntityContainerV3([NotNull] IEdmModel model, [NotNull] IEdmEntityContainer entityContainer)
            : base(model)
        {
            this.entityContainer = entityContainer;
        }

        /// <summary>
        /// The Select is deferred, so each enumeration creates new EdmxEntitySetV3 wrappers.
        /// </summary>
        public IEnumerable<IEdmxEntitySet> EntitySets =>
            entityContainer.EntitySets().Select(entitySet => new EdmxEntitySetV3(model, entitySet));

        public IEnumerable<IEdmxActionImport> ActionImports => Enumerable.Empty<IEdmxActionImport>();

        public IEnumerable<IEdmxEnumType> EnumTypes => Enumerable.Empty<IEdmxEnumType>();

        [CanBeNull]
        public ElementDocumentation Documentation => GetDocumentation(entityContainer);

        public override string ToString()
        {
            return entityContainer.ToString();
        }

        /// <summary>
        /// Equal only to another EdmxEntityContainerV3 whose wrapped container equals this one;
        /// GetHashCode uses the same object to stay consistent with it.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is EdmxEntityContainerV3 xec && entityContainer.Equals(xec.entityContainer);
        }

        public override int GetHashCode()
        {
            return entityContainer.GetHashCode();
        }
    }
}
