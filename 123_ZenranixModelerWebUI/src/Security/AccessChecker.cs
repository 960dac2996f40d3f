using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Mappings;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Util;

namespace Zenranix.Modeler.WebUI.Security
{
  internal static class AccessChecker
  {
    /// <summary>
    /// Checks if the given entity path is readable by the given user role. The assocoations in the path are
    /// directed from the given (starting) entity to the entity at the end of the path.
    /// </summary>
    /// <param name="entityPath">The entity path to check</param>
    /// <param name="enclosingEntity">The entity this path belongs to, which is the entity where this path starts.
    /// In scenario, where "this path" is an association path used for data binding in a DataView WebUI,
    /// this is the entity of the page</param>
    /// <param name="userRole">The user role that should have read access</param>
    /// <returns>A result with the reason of failure if the path is not readable, success otherwise</returns>
    public static Result CheckEntityPath(EntityPath entityPath, IEntity enclosingEntity, IUserRole userRole)
    {
      // Tracks the entity before each step, so an association is checked from whichever side owns
      // it.
      var lastEntity = enclosingEntity;

      foreach (var pathStep in entityPath.Steps)
      {
        // Ids are resolved relative to the enclosing entity, not to the previous step.
        var entity = pathStep.EntityId.Resolve(enclosingEntity);

        // System associations are not checked for access, but the walk still moves on to their
        // entity.
        if (!pathStep.AssociationId.IsSystemAssociationIdentifier())
        {
          var association = pathStep.AssociationId.Resolve(enclosingEntity);
          // Access rules belong to the owner of the association, so the owning side is checked,
          // either the previous entity or this step's entity.
          var enclosingEntityOfMember = lastEntity.IsOwnerOf(association) ? lastEntity : entity;

          var result = CheckAssociation(association.Identifier, enclosingEntityOfMember, userRole);

          // The first inaccessible association stops the check and its reason is returned.
          if (result.Failed)
          {
            return result;
          }
        }

        lastEntity = entity;
      }

      return Result.Success();
    }

    /// <summary>
    /// Checks if the given attribute path is readable by the given user role. The attribute path can contain
    /// an entity path. That entity path will be checked by <see cref="CheckEntityPath"/> and the last attibute
    /// will be checked by <see cref="CheckAttribute"/>.
    /// </summary>
    /// <param name="attributePath">The attribute path to check</param>
    /// <param name="enclosingEntity">The entity this path belongs to, which is the entity where this path starts</param>
    /// <param name="userRole">The user role that should have read access</param>
    /// <returns>A result with the reason of failure if the path is not readable, success otherwise</returns>
    public static Result CheckAttributePath(AttributePath attributePath, IEntity enclosingEntity, IUserRole userRole)
    {
      if (attributePath.EntityPath != null)
      {
        var result = CheckEntityPath(attributePath.EntityPath, enclosingEntity, userRole);

        if (result.Failed)
        {
          return result;
        }

        // The attribute is checked against the entity at the end of the path, not the starting
        // one.
        enclosingEntity = attributePath.EntityPath.EndPointId.Resolve(enclosingEntity);
      }

      // These two attribute names pass without any member access check.
      if (attributePath.AttributeId.Name == "changedDate" || attributePath.AttributeId.Name == "createdDate")
      {
        return Result.Success();
      }

      return CheckAttribute(attributePath.AttributeId, enclosingEntity, userRole);
    }

    /// <summary>
    /// Checks if the given assocation is readable by the given user role. The association is considered readable if it 
    /// can be seen from its enclosing entity and if for the module that encloses this entity user role has the
    /// given user role.
    /// </summary>
    /// <param name="associationId">The association to check</param>
    /// <param name="enclosingEntity">The entity where this association is defined in</param>
    /// <param name="userRole">The user role that should have read access</param>
    /// <returns>A result with the reason of failure if the path is not readable, success otherwise</returns>
    public static Result CheckAssociation(AssociationIdentifier associationId, IEntity enclosingEntity, IUserRole userRole)
    {
      return CheckMember(associationId, enclosingEntity, userRole);
    }

    /// <summary>
    /// Checks if the given attribute is readable by the given user role. The attribute is considered readable if it 
    /// can be seen from its enclosing entity and if for the module that encloses this entity user role has the
    /// given user role.
    /// </summary>
    /// <param name="attributeId">The attribute to check</param>
    /// <param name="enclosingEntity">The entity where this attribute is defined in</param>
    /// <param name="userRole">The user role that should have read access</param>
    /// <param name="write">Whether we are check for write access</param>
    /// <returns>A result with the reason of failure if the path is not readable, success otherwise</returns>
    public static Result CheckAttribute(AttributeIdentifier attributeId, IEntity enclosingEntity, IUserRole userRole, bool write = false)
    {
      return CheckMember(attributeId, enclosingEntity, userRole, write);
    }

    private static Result CheckMember(Identifier memberId, IEntity enclosingEntity, IUserRole userRole, bool write = false)
    {
      // A failure message lists the role's module roles in the entity's module, or "no roles
      // defined" when it has none.
      if (enclosingEntity.IsMemberAccessable(userRole, memberId, write))
      {
        return Result.Success();
      }

      var module = enclosingEntity.GetModule();

      var userModuleRoleNames = userRole.ModuleRoleIds
                                  .Where(mri => mri.ParentId == module.Identifier)
                                  .Select(mri => mri.Name.Quote())
                                  .ToArray();

      return Result.Failure("No {0} access to {1} '{2}' in {3} for {4} (with {5} in {6}).",
        write ? "write" : "read", memberId is AttributeIdentifier ? "attribute" : "association",
        memberId.Name, Description.TypeAndName(enclosingEntity, true, true), Description.TypeAndName(userRole, true, true),
        userModuleRoleNames.Length == 0 ? "no roles defined" : "role".PlurifyIf(userModuleRoleNames.Length > 1) + " " + userModuleRoleNames.CommasAnd(" and "), Description.TypeAndName(module, true, true));
    }
  }
}
