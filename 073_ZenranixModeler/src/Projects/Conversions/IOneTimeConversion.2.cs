/*
 * A named conversion applied to a project in a given ConversionMode.
 */
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Projects.Conversions
{
    using System;

    public interface IOneTimeConversion
    {
        string Name { get; }

        void Convert(IProject project, ConversionMode mode);
    }
}
