/*
 * Claims path steps for the StringValue and BooleanValue storage properties of a
 * DesignPropertyValue, but renders no text for them.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Diffing;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.Widgets;

[Service]
public class DesignPropertyValuePropertyPathStepRenderer : IPropertyPathStepRenderer
{
    public bool IsApplicable(Type type, string storagePropertyName, Option<Type> nextStepType)
    {
        // The next step type plays no part in the decision.
        return type == typeof(DesignPropertyValue) &&
               (storagePropertyName == nameof(DesignPropertyValue.StringValue) ||
                storagePropertyName == nameof(DesignPropertyValue.BooleanValue));
    }

    public Option<string> Render(IPropertyPathStep step)
    {
        return Option.None;
    }
}
