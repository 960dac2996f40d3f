using System;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Diffing;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
    /// Entity member accesses are object pairs (Entity, Access), not normal collections.
    /// There is no typed access path available to distinguish between the two, as the member accesses of the entity member access type don't matter.
    [Service]
    public class AccessRulePropertyPathStepRenderer : IPropertyPathStepRenderer
    {
        /// <summary>
        /// Applies only to the step from an access rule into its member accesses.
        /// </summary>
        public bool IsApplicable(Type type, string storagePropertyName, Option<Type> nextStepType)
        {
            return type == typeof(AccessRule) && nextStepType.HasValue && nextStepType.Value == typeof(MemberAccess);
        }

        /// <summary>
        /// Rendering nothing leaves this step out of the displayed path, so change comparisons skip
        /// the member access entries.
        /// </summary>
        public Option<string> Render(IPropertyPathStep step)
        {
            return Option.None;
        }
    }
}
