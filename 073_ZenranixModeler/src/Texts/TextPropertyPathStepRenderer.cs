/*
 * A diff path renderer that applies only to the "Items" storage property of Text, and whose Render
 * always returns None instead of a label.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Diffing;
using Zenranix.Modeler.Utility;
using System;

namespace Zenranix.Modeler.Texts
{
    [Service]
    internal class TextPropertyPathStepRenderer : IPropertyPathStepRenderer
    {
        public bool IsApplicable(Type type, string storagePropertyName, Option<Type> nextStepType)
        {
            return type == typeof(Text)
                   && storagePropertyName == "Items";
        }

        public Option<string> Render(IPropertyPathStep a)
        {
            return Option<string>.None;
        }
    }
}
