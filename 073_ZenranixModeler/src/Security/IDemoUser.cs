/*
 * Declares demo users owned by the project security document. The public side is read-only for
 * user name, password and role ids. The internal side makes name and password settable and adds an
 * entity id.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Security
{
    public interface IDemoUser : IDocumentObject<IProjectSecurity>
    {
        string UserName { get; }
        string Password { get; }
        System.Collections.Generic.IList<UserRoleIdentifier> UserRoleIds { get; }
    }

    [ModelInterface("Security", "DemoUser")]
    internal interface IDemoUserInternal : IDemoUser
    {
        new string UserName { get; set; }
        new string Password { get; set; }

        DomainModels.EntityIdentifier EntityId { get; set; }
    }
}
