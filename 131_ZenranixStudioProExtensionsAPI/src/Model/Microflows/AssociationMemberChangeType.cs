/*
 * Holds one association as an IMemberChangeType, set once at construction and read-only after
 * that.
 */
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.Microflows
{
    public class AssociationMemberChangeType : IMemberChangeType
    {
        public AssociationMemberChangeType(IAssociation association)
        {
            Association = association;
        }

        public IAssociation Association { get; }
    }
}
