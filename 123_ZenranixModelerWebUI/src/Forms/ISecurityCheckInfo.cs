using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Security;

namespace Zenranix.Modeler.WebUI.Forms
{
    /// <summary>
    /// What the security check of pages hands each element it checks for one user role: the role,
    /// and where the element reports the attributes it shows, so that the check can tell
    /// whether the role may read (or write) them.
    /// </summary>
    public interface ISecurityCheckInfo
    {
        IUserRole UserRole { get; }

        /// <summary>
        /// Reports that the element shows (or, when writes is true, changes) the attribute of the
        /// entity; description says where, e.g. "Condition for visibility".
        /// </summary>
        void CheckMemberAccess(IDocumentObject element, string description, IEntity entity, AttributeIdentifier attributeId, bool writes);
    }
}
