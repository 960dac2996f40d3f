using Zenranix.Common;

namespace Zenranix.Modeler.Microflows.Actions;

/// <summary>
///     Represents the image data for a <see cref="CoreDomain.IMicroflowActionDetails" />.
/// </summary>
/// <param name="IconDataLight">
///     Represents the icon data of an action, that is used by Atlas Client and Studio Pro in "Light" mode within Zenranix's
///     Smart Editor.
/// </param>
/// <param name="IconDataDark">
///     Represents the icon data of an action, that is used by Atlas Client and Studio Pro in "Dark" mode within Zenranix's
///     Smart Editor.
/// </param>
/// <param name="ImageDataLight">
///     Represents the image data of an action, that is used by Atlas Client and Studio Pro in "Light" mode for the "Contents
///     Assistance" panel within Zenranix's Smart Editor.
/// </param>
/// <param name="ImageDataDark">
///     Represents the image data of an action, that is used by Atlas Client and Studio Pro in "Dark" mode for the "Contents
///     Assistance" panel within Zenranix's Smart Editor.
/// </param>
public record MicroflowActionImageData(
    [param: CanBeNull] byte[] IconDataLight,
    [param: CanBeNull] byte[] IconDataDark,
    [param: CanBeNull] byte[] ImageDataLight,
    [param: CanBeNull] byte[] ImageDataDark
);
