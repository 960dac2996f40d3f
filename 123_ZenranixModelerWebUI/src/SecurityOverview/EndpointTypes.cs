/*
 * Plain data classes describing user roles, modules, entities with their members and access rules,
 * documents and module roles. An entity nests its members and its access rules. Each access rule
 * refers back to members by id and names its user role as a plain string, not as a UserRoleData
 * object.
 */
namespace Zenranix.Modeler.WebUI.SecurityOverview;

public class UserRolesAndModulesData
{
    public IEnumerable<UserRoleData> UserRoles { get; set; }
    public IEnumerable<ModuleData> Modules { get; set; }
    /// <summary>
    /// A single role name, while the administrator roles can be several.
    /// </summary>
    public string AnonymousUserRole { get; set; }
    public IEnumerable<string> AdministratorUserRoles { get; set; }
}

public class ModulesListData
{
    public List<ModuleData> Modules { get; set; }
    public string SelectedUserRoleId { get; init; }
}

public class UserRoleData
{
    public string Name { get; init; }
    public string Id { get; init; }
}

public class EntityData
{
    public string Name { get; init; }
    public string Id { get; init; }
    public string Module { get; init; }
    public bool IsPersistable { get; init; }
    public IEnumerable<MemberData> Members { get; init; }
    public IEnumerable<AccessRuleData> AccessRules { get; init; }
}

public class ModuleData
{
    public string Name { get; init; }
    public string Id { get; init; }
    public bool IsImportedModule { get; init; }
}

public class MemberData
{
    public string Name { get; init; }
    public string Id { get; init; }
    public string Kind { get; init; }
    public string Type { get; init; }
    public bool IsInherited { get; init; }
}

public class AccessRuleData
{
    public string Id { get; init; }
    public string XPathCaption { get; init; }
    public string XPathConstraint { get; init; }
    /// <summary>
    /// Each entry points at an entity member through MemberId; the export matches these ids against
    /// EntityData.Members and drops any id that is not found there.
    /// </summary>
    public IEnumerable<MemberAccessData> MemberAccess { get; init; }
    public bool AllowCreate { get; init; }
    public bool AllowDelete { get; init; }
    /// <summary>
    /// Holds the role name; the export compares it by string equality with the anonymous role name
    /// and the administrator role names.
    /// </summary>
    public string UserRole { get; init; }
}

public class MemberAccessData
{
    public string MemberId { get; init; }
    public bool HasRead { get; init; }
    /// <summary>
    /// When both flags are set, the export labels the member ReadWrite, so write access takes
    /// precedence over read.
    /// </summary>
    public bool HasWrite { get; set; }
}

public class DocumentData
{
    public string Type { get; init; }
    /// <summary>
    /// Role names only; the export pairs each one with anonymous and administrator flags.
    /// </summary>
    public IEnumerable<string> UserRoles { get; init; }
    public string Name { get; init; }
}

public class ModuleRoleData
{
    public string Name { get; init; }
    public string Id { get; init; }
    public string Description { get; init; }
}
