/*
 * Path-step renderer service that claims any step whose next step's type is Appearance and then
 * renders no text for it.
 */
using System;
using Zenranix.Common;

using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.VersionControl.Diffing;

namespace Zenranix.Modeler.WebUI.Forms.Widgets
{
    [Service]
    public class AppearancePropertyPathStepRenderer: IPropertyPathStepRenderer
    {
        public bool IsApplicable(Type type, string storagePropertyName, Option<Type> nextStepType)
        {
            // Type equality here is exact, so subclasses of Appearance do not match.
            return nextStepType.HasValue && nextStepType.Value == typeof(Appearance);
        }

        public Option<string> Render(IPropertyPathStep storedPathStep)
        {
            return Option.None;
        }
    }
}
