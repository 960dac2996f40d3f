using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Security
{
    /// <summary>
    /// A named document whose access is granted to the module roles in AllowedRoleIds.
    /// </summary>
    public interface ISecuredDocument : INamedDocument, ISecuredElement
    {
    }
}
