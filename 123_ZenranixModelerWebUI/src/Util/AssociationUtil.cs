/*
 * Checks whether reading data across an association respects its one-way navigability, and reports
 * the outcome as a Result. The path-based overload resolves the path's end point to the parent
 * entity and takes the association's other side as the child. It then delegates to the
 * entity-based overload, which does the actual check.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Security;
using Zenranix.Modeler.Projects;
using System.Reactive.Linq;

namespace Zenranix.Modeler.WebUI.Util
{
    public static class AssociationUtil
    {
        public static Result IsValidOneWayNavigability(this IAssociation association, IHasContext context, EntityPath path)
        {
            IEntity parent = path.EndPointId.Resolve(context);
            return association.IsValidOneWayNavigability(parent, association.OtherSide(parent));
        }

        public static Result IsValidOneWayNavigability(this IAssociation association, IEntity parent, IEntity child)
        {
            // Only ParentToChild navigability is restricted; any other navigability value succeeds
            // without looking at the entities.
            if (association.Capabilities.Navigability == Navigability.ParentToChild)
            {
                // Both ends must match the association's own parent and child exactly, so
                // navigating from the child side back to the parent fails.
                if (association.ChildEntity != child || association.Parent != parent)
                {
                    return Result.Failure("The association is one-way navigable, you cannot retrieve data via an unsupported direction.");
                }
            }

            return Result.Success();
        }
    }
}
