/*
 * Marked RegisterAll. Supplies a set of one-time conversions together with a Weight.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects.Conversions
{
    [RegisterAll]
    public interface IOneTimeConversionProvider
    {
        IEnumerable<IOneTimeConversion> Conversions { get; }

        int Weight { get; }
    }
}
