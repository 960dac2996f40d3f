/*
 * Binds the generic access-rule container to the file-document entity. The constructor passes the
 * owning ProjectSecurity to the base class, and the single override returns
 * SystemModule.FileDocumentId as the entity these rules cover.
 */
using System.Windows.Forms;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Security
{
    [ModelClass("Security", "FileDocumentAccessRuleContainer")]
    public class FileDocumentAccessRuleContainer : AccessRuleContainerBase
    {
        public FileDocumentAccessRuleContainer(ProjectSecurity container)
            : base(container)
        {
        }

        /// <summary>
        /// The base class reads this identifier to know which entity the rules apply to.
        /// </summary>
        protected override EntityIdentifier EntityId
        {
            get { return SystemModule.FileDocumentId; }
        }
    }
}
