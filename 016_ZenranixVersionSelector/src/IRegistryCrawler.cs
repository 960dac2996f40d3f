/*
 * Contract for enumerating the installed modelers as IModelerInfo entries.
 */
using System.Collections.Generic;

namespace Zenranix.VersionSelector
{
    internal interface IRegistryCrawler
    {
        IEnumerable<IModelerInfo> GetInstalledModelers();
    }
}
