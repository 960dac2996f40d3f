/*
 * A JAR location tied to a protected module, storing a module name in an undo-aware value
 * alongside the inherited JAR file name. IsEqualTo is true only when the other entry is also a
 * ProtectedModuleJarLocation and both names match exactly, case included. Null or a different
 * subclass gives false.
 */
using Zenranix.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Settings.JarDeployment
{
    [ModelClass("Settings", "ProtectedModuleJarLocation", SdkName = "Settings$ProtectedModuleJarLocation")]
    public sealed class ProtectedModuleJarLocation : JarLocationBase
    {
        public const string DEFAULT_MODULE_NAME = "";
        private readonly UndoAware<string> _moduleName;

        public override bool IsEqualTo(JarLocationBase? exclusion) =>
            exclusion is ProtectedModuleJarLocation other &&
            JarFileName == other.JarFileName &&
            ModuleName == other.ModuleName;

        public ProtectedModuleJarLocation(JarDeploymentSettings container, string jarFileName, string moduleName) : base(container, jarFileName)
        {
            _moduleName = new UndoAware<string>(this, moduleName);
        }

        /// <summary>
        /// Used implicitly, this constructor starts with empty JAR file and module names.
        /// </summary>
        [UsedImplicitly]
        private ProtectedModuleJarLocation(JarDeploymentSettings container) : this(container, DEFAULT_JAR_FILE_NAME, DEFAULT_MODULE_NAME)
        {
        }

        [ModelProperty(nameof(ModuleName), RetentionType.StoredInMemory, SdkName = "moduleName")]
        public string ModuleName
        {
            get => _moduleName.Value;
            set => _moduleName.Value = value;
        }
    }
}
