using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;

namespace Zenranix.Modeler.Settings
{
    public interface IConfigurationSettings : IProjectSettingsPart
    {
        /// <summary>
        /// A default method that returns a fresh name-ordered view each time and leaves
        /// Configurations unchanged.
        /// </summary>
        IEnumerable<IConfiguration> ConfigurationsSorted => Configurations.OrderBy(x => x.Name);
        IList<IConfiguration> Configurations { get; }
    }
}
