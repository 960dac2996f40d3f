/*
 * Static list of known headers with their validators.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Settings;

public static class HeaderRepository
{
    public static List<HeaderInfo> Headers { get; } =
    [
        new HeaderInfo("Content-Security-Policy", CSPValidator.ValidateCspHeader),
    ];
}
