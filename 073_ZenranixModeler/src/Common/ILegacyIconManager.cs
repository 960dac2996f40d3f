using System;
using System.Drawing;
using System.Runtime.Versioning;
using Zenranix.Common;
using Zenranix.Modeler.Theming;

#nullable enable

namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// Provides access to the currently registered legacy <see cref="Image"/> icons from <see cref="System.Drawing"/>.
    /// Since this depends on <see cref="System.Drawing"/>, which only works on Windows.
    /// </summary>
    /// <remarks>
    /// All document elements whose language element is decorated with a <see cref="IconResourceAttribute"/> have one.
    /// </remarks>
    [SupportedOSPlatform("windows")]
    public interface ILegacyIconManager
    {
        /// <summary>
        /// Returns null when no legacy icon exists. Only usable on Windows, because it returns
        /// System.Drawing images. iconSize defaults to the zero value of IconSize.
        /// </summary>
        [return: CanBeNull]
        Image GetLegacyIcon([NotNull] object obj, IconSize iconSize = default);

        [return: CanBeNull]
        Image GetLegacyIcon(Type type, IconSize iconSize = default);
    }
}
