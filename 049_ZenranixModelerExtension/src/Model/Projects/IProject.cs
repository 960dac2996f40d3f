using System.Collections.Generic;

namespace Zenranix.Modeler.Extension.Model.Projects;

/// <summary>
/// Represents the root unit in a <see cref="IModel"/>, which is the <see cref="IProject"/>.
/// </summary>
public interface IProject : IAbstractUnit
{
    /// <summary>
    /// Read-only here; modules are reached through GetModules.
    /// </summary>
    string Name { get; }

    string DirectoryPath { get; }
    
    IEnumerable<IModule> GetModules();
}
