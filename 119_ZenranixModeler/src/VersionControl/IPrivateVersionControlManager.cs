/*
 * Contract for listing the systems usable for private version control, along with a default, and
 * for checking whether the feature is enabled.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core.VersionControl;

namespace Zenranix.Modeler.VersionControl
{
    public interface IPrivateVersionControlManager
    {
        IReadOnlyList<VersionControlSystem> GetSupportedPrivateVersionControlSystems(out VersionControlSystem defaultPrivateVersionControlSystem);

        bool IsPrivateVersionControlEnabled();
    }
}
