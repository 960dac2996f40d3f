/*
 * Reports the current operating system by reading Eto's environment platform flags on each access.
 */
using Eto;
using Eto.Forms;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework
{
    [Service]
    public class PlatformProvider : IPlatformProvider
    {
        public bool IsMac => EtoEnvironment.Platform.IsMac;

        public bool IsWindows => EtoEnvironment.Platform.IsWindows;
    }
}
