using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Settings
{    
    /// <summary>
    /// Representation of <c>Settings$ThemeModuleEntry</c>.
    /// </summary>
    [ModelClass("Settings", "ThemeModuleEntry", SdkName="Settings$ThemeModuleEntry")]
    public sealed class ThemeModuleEntry : DocumentObject<IDocumentObject>, IHasUsages
    {
        public const string DEFAULT_MODULE_NAME = "";        
        private readonly UndoAware<string> _moduleName;
        
        /// <summary>
        /// Module with a name equal to ModuleName. Null if it not exists.
        /// </summary>
        [CanBeNull]
        public Core.IModule? Module => GetProject().GetModules(ModuleTypeFilter.Source).FirstOrDefault(m => m.Name == ModuleName);

        /// <summary>
        /// Add usages of this object.        
        /// </summary>
        /// <param name="addUsage">The callback to call when a usage occurrence is found.</param>
        public void CollectUsages(AddUsageCallback addUsage)
        {
            // Module is found by exact, case-sensitive name among source modules. An entry naming
            // no such module reports no usage, so a rename cannot update it.
            if (Module == null)
            {
                return;
            }

            var identifier = new ModuleIdentifier(ModuleName);
            // When the module is renamed through this identifier, the stored name follows it, so
            // the entry keeps pointing at the same module.
            identifier.Changed += () =>
            {
                ModuleName = identifier.Name;
            };

            addUsage(this, identifier, "UI modules order", null);
        }

        public ThemeModuleEntry(IDocumentObject container) : base(container)
        {
            _moduleName = new UndoAware<string>(this, DEFAULT_MODULE_NAME);
        }
        
        [ModelProperty("ModuleName", RetentionType.Stored, SdkName="moduleName")]
        public string ModuleName
        {
            get => _moduleName.Value;
            set => _moduleName.Value = value;
        }
    }
}
