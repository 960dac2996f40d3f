/*
 * Renders a list of property path steps as a single string.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core.VersionControl.Diffing;

namespace Zenranix.Modeler.VersionControl.Diffing
{
    internal interface IPropertyPathRenderer
    {
        string Render(IReadOnlyList<IPropertyPathStep> renderPath);
    }
}
