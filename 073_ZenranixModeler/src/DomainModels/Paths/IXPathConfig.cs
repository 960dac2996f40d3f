/*
 * Two configuration contracts that judge associations and paths while attribute or entity paths
 * are built. Each check returns a Result, not a bare boolean.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Operations.Selectors;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels.Paths
{
    public interface IAttributePathConfig
    {
        IEnumerable<Type> AllowedTypes { get; }

        Result IsValidAssociation(IHasContext context, EntityPath path, IAssociation association);

        /// <summary>
        /// Here the entity path is marked CanBeNull, unlike IsValidPath, so implementations must
        /// cope with a missing path.
        /// </summary>
        Result IsValidAttributePath(IHasContext context, IEntity enclosingEntity, [CanBeNull]EntityPath entityPath);
    }

    public interface IEntityPathConfig
    {
        Result IsValidAssociation(IHasContext context, EntityPath path, IAssociation association);

        Result IsValidPath(IHasContext context, IEntity enclosingEntity, [NotNull]EntityPath entityPath);
    }
}
