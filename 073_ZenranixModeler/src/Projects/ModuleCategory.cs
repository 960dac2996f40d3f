/*
 * Flags for module origin. All and SystemAndAppStoreAndUser both equal 7, and AppStoreAndUser
 * equals 6.
 */
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Projects
{
    using System;

    [Flags]
    public enum ModuleCategory
    {
        System = 1,
        User = 2,
        AppStore = 4,
        AppStoreAndUser = 2 | 4,
        SystemAndAppStoreAndUser = 1 | 2 | 4,
        All = 1 | 2 | 4
    }
}
