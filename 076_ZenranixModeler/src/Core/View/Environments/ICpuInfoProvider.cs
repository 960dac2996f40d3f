/*
 * Internal contract returning a read-only list of CpuInfo entries.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Core.View.Environments
{
    internal interface ICpuInfoProvider
    {
        IReadOnlyList<CpuInfo> GetCpuInfos();
    }
}
