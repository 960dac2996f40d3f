/*
 * Renderer for property path steps of MemberAccess.AccessRights: IsApplicable claims those steps,
 * but Render returns no text for any step.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Diffing;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
    [Service]
    public class MemberAccessPropertyPathStepRenderer : IPropertyPathStepRenderer
    {
        public bool IsApplicable(Type type, string storagePropertyName, Option<Type> nextStepType)
        {
            return type == typeof (MemberAccess) && storagePropertyName == "AccessRights";
        }

        public Option<string> Render(IPropertyPathStep step)
        {
            return Option.None;
        }
    }
}
