namespace Zenranix.Modeler.DomainModels.Paths
{
    using System;
    using System.Collections.Generic;

    using Zenranix.Common;
    using Zenranix.Modeler.Core;
    using Zenranix.Modeler.Projects;
    using Zenranix.Modeler.Utility;
    using Zenranix.Modeler.Utility.Trees;

                    /// <summary>
    /// Configuration necessary to select an attribute path.
    /// </summary>
    public interface IAttributePathConfig
    {

        /// <summary>
        /// Gets validation result depending on whether the type of the attribute agrees with the AllowedTypes
        /// </summary>
        Result IsValidAttributePath(IHasContext context, IEntity enclosingEntity, [CanBeNull] EntityPath entityPath);

        /// <summary>
        /// Gets the data types that can be handled by a microflow.
        /// </summary>
        /// <value>The allowed types.</value>
        IEnumerable<Type> AllowedTypes { get; }
        /// <summary>
        /// Checks each association step while a path is built. Path holds the steps taken so far.
        /// </summary>
        Result IsValidAssociation(IHasContext context, EntityPath path, IAssociation association);
    }
}
