/*
 * Internal contract returning MemoryInfo entries as a plain IEnumerable.
 */
using System.Collections.Generic;
using System.ComponentModel.Design;

namespace Zenranix.Modeler.Core.View.Environments
{
    internal interface IMemoryInfoProvider
    {
        IEnumerable<MemoryInfo> GetMemoryInfo();
    }
}
