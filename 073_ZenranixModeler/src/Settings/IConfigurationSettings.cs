using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;

namespace Zenranix.Modeler.Settings
{
    public interface IConfigurationSettings : IProjectSettingsPart
    {
        /// <summary>
        /// A fresh name-ordered view each time; Configurations stays unchanged. (net48 runs no
        /// interface bodies, so ConfigurationSettings implements it.)
        /// </summary>
        IEnumerable<IConfiguration> ConfigurationsSorted { get; }
        IConfiguration ActiveConfiguration { get; set; }
        IList<IConfiguration> Configurations { get; }
    }
}
