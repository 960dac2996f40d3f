using System.Collections.Generic;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.SprintrConnector.Features;

namespace Zenranix.Modeler.SprintrConnector
{
    /// <summary>
    /// Representing a project on Sprintr. Name, ID, logo, Team Server location and the repository
    /// type come from the Sprintr API's project, which this one extends, so a project passes
    /// wherever either is asked for.
    /// </summary>
    public interface ISprintrProject : Zenranix.Modeler.Sprintr.Api.ISprintrProject
    {
        string DeploymentURL { get; }

        VersionControlSystem VersionControlSystem { get; }

        IEnumerable<IFeature> Features { get; }

        T GetFeature<T>() where T : IFeature;
    }
}
