/*
 * Tells the diff path rendering that the AccessRights step of MemberAccess is handled here, and
 * yields no text for it.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.VersionControl.Diffing;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
    [Service]
    public class MemberAccessPropertyPathStepRenderer : IPropertyPathStepRenderer
    {
        public bool IsApplicable(Type type, string storagePropertyName, Option<Type> nextStepType)
        {
            // Matches on the owning type and the stored property name only; nextStepType is
            // ignored.
            return type == typeof(MemberAccess) && storagePropertyName == "AccessRights";
        }

        public Option<string> Render(IPropertyPathStep stepType)
        {
            // Returns no text for every step it is asked to render.
            return Option.None;
        }
    }
}
