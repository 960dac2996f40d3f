/*
 * Internal contract returning a read-only list of DiskInfo entries.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Core.View.Environments
{
    internal interface IDiskInfoProvider
    {
        IReadOnlyList<DiskInfo> GetDiskInfo();
    }
}
