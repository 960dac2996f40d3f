/*
 * Stores a module's settings document as undo-aware model properties: each backing field wraps its
 * value in an UndoAware tied to this document, the ModelProperty attributes name the persisted
 * fields, and the constructor seeds every value from the DEFAULT constants. Each public property
 * reads and writes through its wrapper, so edits take part in undo.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Core
{
    [ModelClass("Projects", "ModuleSettings", SdkName = "Projects$ModuleSettings")]
    public sealed class ModuleSettings : ModuleDocument
    {
        public const ModuleExportLevel DEFAULT_EXPORT_LEVEL = ModuleExportLevel.Source;
        public const ProtectedModuleType DEFAULT_PROTECTED_MODULE_TYPE = ProtectedModuleType.AddOn;
        public const string DEFAULT_VERSION = "1.0.0";
        public const string DEFAULT_SOLUTION_IDENTIFIER = "";
        public const string DEFAULT_EXTENSION_NAME = "";
        public const string DEFAULT_BASED_ON_VERSION = "";

        [UIContainer]
        public new IModule Container
        {
            get { return (IModule)StorageContainer; }
            set { StorageContainer = value; }
        }

        /// <summary>
        /// Every accessor dereferences its wrapper, so all wrappers must be created in the
        /// constructor before any property is read.
        /// </summary>
        private readonly UndoAware<ModuleExportLevel> _exportLevel;
        [ModelProperty("ExportLevel", SdkName = "exportLevel")]
        public ModuleExportLevel ExportLevel
        {
            get { return _exportLevel.Value; }
            set { _exportLevel.Value = value; }
        }


        private readonly UndoAware<ProtectedModuleType> _protectedModuleType;
        /// <summary>
        /// The persisted ModelProperty sits on this private member, while the public
        /// ProtectedModuleType below forwards to it and carries no attribute of its own.
        /// </summary>
        [ModelProperty("ProtectedModuleType", SdkName = "protectedModuleType")]
        private ProtectedModuleType ProtectedModuleTypeStorage
        {
            get { return _protectedModuleType.Value; }
            set { _protectedModuleType.Value = value; }
        }

        public ProtectedModuleType ProtectedModuleType
        {
            get { return ProtectedModuleTypeStorage; }
            set { ProtectedModuleTypeStorage = value; }
        }

        private readonly UndoAware<string> _version;
        [ModelProperty("Version", SdkName = "version")]
        public string Version
        {
            get { return _version.Value; }
            set { _version.Value = value; }
        }

        private readonly UndoAware<string> _solutionIdentifier;
        [ModelProperty("SolutionIdentifier", SdkName = "solutionIdentifier")]
        public string SolutionIdentifier
        {
            get { return _solutionIdentifier.Value; }
            set { _solutionIdentifier.Value = value; }
        }


        private readonly UndoAware<string> _extensionName;
        [ModelProperty("ExtensionName", SdkName = "extensionName")]
        public string ExtensionName
        {
            get { return _extensionName.Value; }
            set { _extensionName.Value = value; }
        }

        /// <summary>
        /// Only the list itself is exposed, with no setter; callers change items through it rather
        /// than replacing it, so those edits go through the undo-aware list.
        /// </summary>
        private readonly UndoAwareList<JarDependency> jarDependencies;
        [ModelProperty("JarDependencies", SdkName = "jarDependencies")]
        public IList<JarDependency> JarDependencies => jarDependencies;

        private readonly UndoAware<string> _basedOnVersion;
        [ModelProperty("BasedOnVersion", SdkName = "basedOnVersion")]
        public string BasedOnVersion
        {
            get { return _basedOnVersion.Value; }
            set { _basedOnVersion.Value = value; }
        }

        /// <summary>
        /// Passing this to every wrapper ties later changes to this document; a new instance starts
        /// at version 1.0.0, Source export level and AddOn protected module type.
        /// </summary>
        public ModuleSettings(IModule container) : base(container)
        {
            _exportLevel = new UndoAware<ModuleExportLevel>(this, DEFAULT_EXPORT_LEVEL);
            _protectedModuleType = new UndoAware<ProtectedModuleType>(this, DEFAULT_PROTECTED_MODULE_TYPE);
            _version = new UndoAware<string>(this, DEFAULT_VERSION);
            _solutionIdentifier = new UndoAware<string>(this, DEFAULT_SOLUTION_IDENTIFIER);
            _extensionName = new UndoAware<string>(this, DEFAULT_EXTENSION_NAME);
            jarDependencies = new UndoAwareList<JarDependency>(this);
            _basedOnVersion = new UndoAware<string>(this, DEFAULT_BASED_ON_VERSION);
        }

        /// <summary>
        /// Fixed key for this document type's help page.
        /// </summary>
        public override string GetHelpPageName()
        {
            return "module-settings";
        }
    }
}
