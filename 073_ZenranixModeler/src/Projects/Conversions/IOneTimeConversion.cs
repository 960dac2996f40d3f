using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Modules;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects.Conversions;

/// <summary>
/// This is a conversion that needs to be done in a model but which is not part of a 'version conversion'.
/// </summary>
public interface IOneTimeConversion
{
    string Name { get; }

    /// <summary>
    /// Provide your own conversion here.
    /// It is advised to write an tests.
    /// </summary>
    void Convert(IProject project, ConversionMode mode);
}

/// <summary>
/// ModelAndFileSystem lets a conversion also change files on disk; ModelOnly limits it to the
/// model.
/// </summary>
public enum ConversionMode
{
    ModelOnly,
    ModelAndFileSystem,
}

/// <summary>
/// Implement this interface to provide conversions that need to be done in the current version of Studio Pro
/// </summary>
[RegisterAll]
public interface IOneTimeConversionProvider
{
    /// <summary>
    /// Every conversion in the list shares this provider's single Weight.
    /// </summary>
    IEnumerable<IOneTimeConversion> Conversions { get; }

    /// <summary>
    /// In which order will this be applied. Lowest number runs first. Write here the date of the conversion.
    /// </summary>
    int Weight { get; }
}
