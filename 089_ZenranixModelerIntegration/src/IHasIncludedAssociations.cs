using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Implemented by document objects that have a member <see cref="Entity"/> and a collection of <see cref="IncludedAssociations"/>.
    /// </summary>
    public interface IHasIncludedAssociations
        : IDocumentObject
    {
        /// <summary>
        /// Gets the entity.
        /// </summary>
        /// <value>
        /// The entity.
        /// </value>
        [CanBeNull]
        IEntity Entity { get; }

        /// <summary>
        /// Gets the included associations.
        /// </summary>
        /// <value>
        /// The included associations.
        /// </value>
        IList<IncludedAssociation> IncludedAssociations { get; }
    }
}
