/*
 * Base for documents kept in a folder. The folder is the storage container cast to IFolder, the
 * module comes from that folder, and the project comes from that module. Help always points to the
 * modules page.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common
{
    public abstract class ModuleDocument : Document
    {
        public override IFolder GetFolderBase()
        {
            // A container that is not an IFolder makes this cast throw InvalidCastException.
            return (IFolder) StorageContainer;
        }

        public override IModule GetModule()
        {
            return GetFolderBase().Apply(f => f.GetModule());
        }

        public override IProject GetProject()
        {
            return GetModule().Apply(m => m.Container);
        }

        protected ModuleDocument(IFolder container)
            : base(container)
        {
            // Nothing here
        }

        public override string GetHelpPageName()
        {
            return "modules";
        }
    }
}
