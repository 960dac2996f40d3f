/*
 * Extension helpers for identifiers. They resolve identifiers to the objects they name through the
 * context's project, and check a proposed name against syntax rules and existing names. They also
 * resolve association identifiers that may refer to system associations held by an entity rather
 * than by the project.
 */
namespace Zenranix.Modeler.Common;

using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

public static class IdentifierUtil
{
    [CanBeNull]
    public static T Resolve<T>([CanBeNull] this IIdentifier<T> identifier, [NotNull] IHasContext context) where T : class, IIdentifiable
    {
        // A null context is always an error, checked before the identifier; a null identifier
        // simply resolves to null.
        if (context == null)
            throw new ArgumentNullException(nameof(context));

        // Also yields null when the context has no project.
        return identifier == null ? default : context.GetProject()?.Resolve(identifier);
    }

    /// <summary>
    /// The form of Resolve the older callers use: the identifiable the identifier names in the
    /// context's project, or null.
    /// </summary>
    [CanBeNull]
    public static T ApplyResolve<T>([CanBeNull] this IIdentifier<T> identifier, [NotNull] IHasContext context) where T : class, IIdentifiable
    {
        return identifier.Resolve(context);
    }

    /// <summary>
    /// ApplyResolve for callers that name the class they expect (e.g. Entity for an EntityIdentifier):
    /// null when the identifiable is missing or is not of that class.
    /// </summary>
    [CanBeNull]
    public static TResult ApplyResolve<TResult>([CanBeNull] this IIdentifier identifier, [NotNull] IHasContext context) where TResult : class
    {
        // Runs the untyped resolve and then an as-cast, so both a missing object and one of
        // another class yield null.
        return identifier == null ? null : identifier.ResolveUntyped(context) as TResult;
    }

    public static Result ValidateName<T>(string name, IEnumerable<string> existingNames, NameConfig nameConfig)
    {
        // NameUtil's syntax rules are checked first, and their failure is returned unchanged.
        var checkNameResult = NameUtil.IsValidName(nameConfig, name);
        if (!checkNameResult.Successful)
            return checkNameResult;

        // Duplicates are found case-insensitively, so "customer" clashes with an existing
        // "Customer".
        if (existingNames.Any(item => item.ToLowerInvariant() == name.ToLowerInvariant()))
        {
            return Result.Failure(
                (LocalizableString)"A {0} named '{1}' already exists. Please choose another name for the {2}.",
                Description.Type(typeof(T)), name, Description.Type(typeof(T)));
        }
        return Result.Success();
    }

    public static IIdentifiable ResolveUntyped(this IIdentifier identifier, IHasContext context)
    {
        // Reuses the typed Resolve by viewing the identifier as an identifier of any identifiable.
        return Resolve((IIdentifier<IIdentifiable>)identifier, context);
    }

    public static IAssociation ResolveSystemAware(this Identifier<IAssociation> associationId, IHasContext context, IEntity contextObject)
    {
        // System associations are not looked up in the project; instead they are matched by name
        // among the given entity's associations, which yields null when no entity is given. All
        // other association identifiers resolve through the project.
        return associationId.IsSystemAssociationIdentifier()
            ? contextObject?.GetAssociations(true, AssociationDirection.Normal, AllowedAssociationType.Reference).Find(sysAssoc => sysAssoc.Name == associationId.Name)
            : context.GetProject().Resolve(associationId);
    }

    private static bool IsSystemAssociationIdentifier(this Identifier<IAssociation> associationId)
    {
        // Only AssociationIdentifier instances can be system associations; any other identifier
        // type gives false.
        return associationId is AssociationIdentifier assocId && assocId.IsSystemAssociationIdentifier();
    }
}
