using System.Collections.Generic;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.SprintrConnector.Features;

namespace Zenranix.Modeler.SprintrConnector
{
    /// <summary>
    /// Representing a project on Sprintr.
    /// </summary>
    public interface ISprintrProject
    {
        /// <summary>
        /// Gets the name of the project.
        /// </summary>
        string Name { get; }
        
        /// <summary>
        /// Gets the ID of the project.
        /// </summary>
        string ProjectID { get; }

        /// <summary>
        /// Gets the logo for the project.
        /// </summary>
        string Base64Image { get; }

        string TeamServerLocation { get; }

        bool ExternalTeamServer { get; }

        string DeploymentURL { get; }

        VersionControlSystem VersionControlSystem { get; }

        IEnumerable<IFeature> Features { get; }

        T GetFeature<T>() where T : IFeature;
    }
}
