/*
 * Points at a whole storage unit, such as a project, folder or document, rather than an element
 * inside one. GoTo selects the unit in the project explorer. Its element text is always "-", and
 * its module and document texts fall back to "-" when they do not apply.
 */
using System.Text;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Common {
    public class ProjectLocation : ILocation {
        /// <summary>
        /// Resolved on the first GoTo and reused after that.
        /// </summary>
        IProjectExplorerManager projectExplorerManager;

        public IStorageUnit Unit { get; }

        /// <summary>
        /// Every constructor rejects null and stores its argument as Unit.
        /// </summary>
        public ProjectLocation(IProject project) {
            Validate.ArgumentNotNull(project, nameof(project));

            Unit = project;
        }

        public ProjectLocation(IFolder folderBase) {
            Validate.ArgumentNotNull(folderBase, nameof(folderBase));

            Unit = folderBase;
        }

        public ProjectLocation(IDocument document) {
            Validate.ArgumentNotNull(document, nameof(document));

            Unit = document;
        }

        public ProjectLocation(IStorageUnit unit) {
            Validate.ArgumentNotNull(unit, nameof(unit));

            Unit = unit;
        }

        public override string ToString() => Description.TypeAndName(Unit, false, true);

        public void GoTo() {
            projectExplorerManager ??= DIContainer.ServiceLocator.Resolve<IProjectExplorerManager>();
            projectExplorerManager.SelectElement(Unit);
        }

        public string GetModuleText() {
            // A folder reports its module's name. A document reports its module's name, or "-"
            // when it has none. Any other unit, such as a project, gives "-".
            if (Unit is FolderBase f) {
                return f.GetModule().Name;
            }

            if (Unit is IDocument d) {
                var module = d.GetModule();
                if (module != null) {
                    return module.Name;
                }
            }

            return "-";
        }

        public string GetDocumentText() {
            var sb = new StringBuilder();
            // A Folder shows its type and name. A document shows its type, followed by its quoted
            // name when it is a NamedDocument. Anything else gives "-".
            if (Unit is Folder)
                sb.Append(Description.TypeAndName(Unit, false, true));
            else if (Unit is IDocument document) {
                sb.Append(Description.Type(document, false));

                if (document is NamedDocument namedDocument)
                    sb.Append(" '").Append(namedDocument.Name).Append("'");
            }

            if (sb.Length == 0)
                sb.Append("-");

            return sb.ToString();
        }

        public string GetElementText() => "-";

        public bool FromAppStore => Unit.GetModule()?.FromAppStore ?? false;
    }
}
