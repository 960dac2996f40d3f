using Zenranix.Modeler.Extension.Model;
using Zenranix.Modeler.Extension.Model.Projects;

namespace Zenranix.Modeler.Extension.Interactive;

public interface IModelOperator
{
    /// <summary>
    /// Imports the specified module using file path.
    /// </summary>
    /// <param name="model">Current model where to import.</param>
    /// <param name="moduleMpkPath">Path to MPK package.</param>
    /// <param name="module">Imported module.</param>
    bool TryImportModule(IModel model, string moduleMpkPath, out IModule module);

    /// <summary>
    /// Synchronizes the model with the file system.
    /// </summary>
    /// <param name="model">Current model, which will be synchronized with file system.</param>
    void SynchronizeWithFileSystem(IModel model);
}
