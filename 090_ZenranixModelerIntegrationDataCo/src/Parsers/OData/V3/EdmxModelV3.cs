/*
 * Top-level adapter for a V3 EDM model and the root from which containers and entity types are
 * reached. Each collection it exposes is a deferred projection that wraps library elements
 * together with the same model. Equality, hashing and ToString all defer to the wrapped model.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Microsoft.Data.Edm;
using Microsoft.Data.Edm.Csdl;
using Enumerable = System.Linq.Enumerable;

namespace Zenranix.Modeler.Integration.DataContract.Parsers.OData.V3
{
    /// <summary>
    /// Edmx model that wraps an instance of <see cref="IEdmModel"/>.
    /// </summary>
    internal class EdmxModelV3 : IEdmxModel
    {
        [NotNull]
        private readonly IEdmModel model;

        public EdmxModelV3([NotNull] IEdmModel model)
        {
            this.model = model;
        }

        /// <summary>
        /// A major version of 3 maps to OData3; any other major version is reported as OData2.
        /// </summary>
        public ODataVersion ODataVersion => model.GetDataServiceVersion().Major == 3 ? ODataVersion.OData3 : ODataVersion.OData2;

        public bool? SupportsQuerySegment => false;

        [CanBeNull]
        public IEnumerable<IEnumerable<string>> References => null;

        /// <summary>
        /// Yields one entry per namespace, even when many schema elements share it.
        /// </summary>
        public IEnumerable<string> DeclaredNamespaces =>
            model.SchemaElements.Select(schemaElement => schemaElement.Namespace).Distinct();

        public IEnumerable<IEdmxEntityContainer> EntityContainers =>
            model.EntityContainers().Select(entityContainer => new EdmxEntityContainerV3(model, entityContainer));

        /// <summary>
        /// OfType keeps only entity types and drops the other schema elements, such as complex
        /// types.
        /// </summary>
        public IEnumerable<IEdmxEntityType> EntityTypes =>
            Enumerable.OfType<IEdmEntityType>(model.SchemaElements)
                .Select(entityType => new EdmxEntityTypeV3(model, entityType));

        public override string ToString()
        {
            return model.ToString();
        }

        public override bool Equals(object obj)
        {
            return obj is EdmxModelV3 other && model.Equals(other.model);
        }

        public override int GetHashCode()
        {
            return model.GetHashCode();
        }

        /// <summary>
        /// The model's documentation is taken from its first entity container.
        /// </summary>
        public ElementDocumentation Documentation => model.GetElementDocumentation(model.EntityContainers().FirstOrDefault());
    }
}
