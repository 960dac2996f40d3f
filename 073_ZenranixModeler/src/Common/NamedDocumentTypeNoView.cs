using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common.GUI;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// Deprecated: Please rename NamedDocumentTypeNoView to NamedDocumentType.
    /// Types that should only be used by plugins don't need to be changed.
    /// </summary>
    public abstract class NamedDocumentTypeNoView<T> : DocumentTypeNoView<T>, INamedDocumentType where T : IDocument
    {
        /// <summary>
        /// Builds the identifier that names this type's documents within a module.
        /// </summary>
        public abstract Identifier CreateIdentifier(IModule module, string name);

        public virtual string Namespace => Name;

        // for backwards compatibility
        public virtual NameConfig NameConfig => NameConfig.Strict;

        /// <summary>
        /// Checks validity and case-insensitive uniqueness within the module's scope for this type,
        /// showing a dialog on failure.
        /// </summary>
        public virtual bool CheckNewName(IFolder container, string newName)
        {
            IModule module = container.GetModule();
            return NameUtil.CheckNewName(module, NameConfig, module.GetNamesInScope(this), newName);
        }
    }
}
