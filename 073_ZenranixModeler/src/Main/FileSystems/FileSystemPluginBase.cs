/*
 * Gives every IFileSystemPlugin member a neutral default. The weight is 0, nothing is created,
 * synchronization reports true and module validation succeeds. Module files, module dependencies
 * and project files come back as empty sequences, and there is no module directory. A plugin such
 * as CoreFileSystemPlugin overrides only the members whose behaviour it changes.
 */
namespace Zenranix.Modeler.Main.FileSystems
{
    /// <summary>
    /// This class simplifies deriving from <see cref="IFileSystemPlugin"/> by providing no-operation default implementations for all methods.
    /// You can inherit from this class and overwrite whatever you require.
    /// </summary>
    public abstract class FileSystemPluginBase : IFileSystemPlugin
    {
        /// <summary>
        /// A plugin that does not override this reports weight 0.
        /// </summary>
        public virtual int Weight => 0;

        public virtual void CreateFileSystemStructure(Zenranix.Modeler.Core.IProject project)
        {
        }

        public virtual bool Synchronize(Zenranix.Modeler.Core.IProject project, SynchronizeMode mode)
        {
            return true;
        }

        public virtual Utility.Result ValidateModuleFiles(string projectDir, Core.IModule module)
        {
            return Utility.Result.Success();
        }

        public virtual System.Collections.Generic.IEnumerable<Packages.PackageFileBase> GetModuleFiles(string projectDir, Core.IModule module)
        {
            return System.Linq.Enumerable.Empty<Packages.PackageFileBase>();
        }

        public virtual System.Collections.Generic.IEnumerable<string> GetModuleDependencies(string projectDir, Core.IModule module)
        {
            return System.Linq.Enumerable.Empty<string>();
        }

        public virtual Zenranix.Modeler.Utility.Option<string> GetModuleDirectory(string moduleName)
        {
            // Returns Option.None rather than null, so callers test HasValue to learn that this
            // plugin supplies no directory for the module.
            return Zenranix.Modeler.Utility.Option.None;
        }

        public virtual System.Collections.Generic.IEnumerable<string> GetProjectFiles(Core.IProject project)
        {
            return System.Linq.Enumerable.Empty<string>();
        }
    }
}
