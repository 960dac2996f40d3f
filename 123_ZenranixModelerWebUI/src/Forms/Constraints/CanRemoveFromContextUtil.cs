/*
 * Extension methods that store a list of entities on an ICanRemoveFromContext as their
 * identifiers, and resolve those identifiers back into entities against that same object when
 * read.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.Constraints
{
    static class CanRemoveFromContextUtil
    {
        public static void SetRemoveFromContexts(this ICanRemoveFromContext crfc, IList<IEntity> entities)
        {
            // Clearing first makes the call replace the stored set rather than append to it.
            crfc.RemoveFromContextIds.Clear();
            crfc.RemoveFromContextIds.AddRange(entities.Select(e => e.Identifier));
        }
        public static IEnumerable<IEntity> GetRemoveFromContexts(this ICanRemoveFromContext crfc)
        {
            // Select is deferred, so the ids are resolved each time the result is enumerated.
            return crfc.RemoveFromContextIds.Select(id => id.Resolve(crfc));
        }
    }
}
