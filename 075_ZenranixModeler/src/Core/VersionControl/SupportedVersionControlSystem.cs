/*
 * Readonly struct describing one available version control system. It records whether that system
 * is the default choice and whether private use is enabled for it, and its public readonly fields
 * are fixed at construction.
 */
namespace Zenranix.Modeler.Core.VersionControl
{
    public readonly struct SupportedVersionControlSystem
    {
        public readonly VersionControlSystem System;
        public readonly bool IsDefault;
        public readonly bool IsPrivateEnabled;

        public SupportedVersionControlSystem(VersionControlSystem system, bool isDefault, bool isPrivateEnabled)
        {
            this.System = system;
            this.IsDefault = isDefault;
            this.IsPrivateEnabled = isPrivateEnabled;
        }
    }
}
