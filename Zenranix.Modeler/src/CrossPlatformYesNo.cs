using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler
{
    /// <summary>
    /// The UI the start runs: the cross-platform (Eto) main window of Core.View, not the legacy
    /// WinForms main form.
    /// </summary>
    [Service]
    internal class CrossPlatformYesNo : ICrossPlatformYesNo
    {
        public bool IsCrossPlatform => true;

        public bool IsLegacyUI => false;
    }
}
