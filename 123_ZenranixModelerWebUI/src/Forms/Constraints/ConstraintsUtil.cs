using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.WebUI.Forms.Widgets;

namespace Zenranix.Modeler.WebUI.Forms.Constraints
{
    /// <summary>
    /// The checks and export of a data source's constraints: the 'Constrained by' paths of a
    /// selector and the entities it removes from the context.
    /// </summary>
    public static class ConstraintsUtil
    {
        public static void CheckConstrainedByPaths(ISelectorWidget selector, IProblems problems)
        {
            ConstraintsManagerHelperFactoryUtil.CheckConstrainedByPaths(selector, problems);
        }

        /// <summary>
        /// While the context is applied and entities are removed from it, each entity listed for
        /// removal must still exist.
        /// </summary>
        public static void CheckContextConstraints(ICanRemoveFromContext source, IProblems problems, bool applyContext, bool removesFromContext)
        {
            if (!applyContext || !removesFromContext)
            {
                return;
            }
            foreach (var entityId in source.RemoveFromContextIds.Where(id => id.Resolve(source) == null))
            {
                problems.LegacyAddError("Entity '{0}' of 'Remove from context' no longer exists.", entityId).At(source);
            }
        }

        /// <summary>
        /// Writes whether the context is applied and which entities (qualified names) are removed from it.
        /// </summary>
        public static void WriteContextProperties(JsonWriter writer, IEnumerable<EntityIdentifier> removeFromContextIds, bool removeAllFromContext, bool applyContext)
        {
            writer.WritePropertyName("applyContext");
            writer.WriteValue(applyContext);
            writer.WritePropertyName("removeAllFromContext");
            writer.WriteValue(removeAllFromContext);
            writer.WritePropertyName("removeFromContext");
            writer.WriteStartArray();
            foreach (var entityId in removeFromContextIds)
            {
                writer.WriteValue(entityId.ToString());
            }
            writer.WriteEndArray();
        }
    }
}
