/*
 * Contract for a modeler list that can be queried by version string, refreshed, and extended or
 * trimmed with custom modelers.
 */
using System.Collections.Generic;

namespace Zenranix.VersionSelector
{
    internal interface IModelerCollection
    {
        IList<IModelerInfo> Modelers { get; }

        bool HasModeler(string modelerVersion);

        IModelerInfo GetModeler(string modelerVersion);

        void RefreshModelers();

        void AddCustomModeler(CustomModeler customModeler);

        void RemoveCustomModeler(CustomModeler customModeler);
    }
}
