using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common
{
	public static class IdentifierUtil
	{
		/// <summary>
		/// Resolves the identifier. Returns <code>null</code> if the <paramref name="identifier"/> is null or the identifier could not be resolved.
		/// </summary>
		public static T Resolve<T>([CanBeNull] this IIdentifier<T> identifier, [NotNull] IHasContext context) where T : class, IIdentifiable
		{
			// A null context is a caller error. A null identifier or a missing project is a normal
			// "not found" and returns null.
			if (context == null)
				throw new ArgumentNullException(nameof(context));

			if (identifier == null)
				return null;
			
            IProject project = context.GetProject();
            if (project == null)
                return null;

			return project.Resolve(identifier);
			
		}

		/// <summary>
		/// Validates a proposed identifier name. This method can be used to validate new names before renaming an identifiable.
		/// NOTE: this method only checks for duplicate names and returns an error if the proposed identifier name already exists.
		/// </summary>
		/// <typeparam name="T">Type of object that will be renamed</typeparam>
		/// <param name="name">Proposed name</param>
		/// <param name="existingNames">Other names of object that will be renamed</param>
		/// <param name="nameConfig">NameValidation config</param>
		/// <returns>Result</returns>
		public static Result ValidateName<T>(string name, IEnumerable<string> existingNames, NameConfig nameConfig)
		{
			// Name rules from nameConfig are checked before duplicates.
			var result = NameUtil.IsValidName(nameConfig, name);
			if (!result.Successful)
				return result;
			
			// Duplicates are matched case-insensitively with invariant lowercasing, so "Order"
			// clashes with "ORDER".
			if (existingNames.Any(item => item.ToLowerInvariant() == name.ToLowerInvariant()))
				return Result.Failure("A {0} named '{1}' already exists. Please choose another name for the {2}.",
					Description.Type(typeof(T), true), name, Description.Type(typeof(T), true));

			return Result.Success();
		}

		/// <summary>
		/// Resolves the identifier. Returns <code>null</code> if the <paramref name="identifier"/> is null or the identifier could not be resolved.
		/// </summary>
		public static IIdentifiable ResolveUntyped(this IIdentifier identifier, IHasContext context)
		{
			// The cast throws for an identifier that is not an IIdentifier<IIdentifiable>.
			return ((IIdentifier<IIdentifiable>)identifier).Resolve(context);
		}

		public static IAssociation ResolveSystemAware(this Identifier<IAssociation> associationId, IHasContext context, IEntity contextObject)
		{
			// Ordinary association ids resolve through the project. System ones are looked up by
			// name among the context object's associations.
			if (!associationId.IsSystemAssociationIdentifier())
				return context.GetProject().Resolve(associationId);

			// A system association can only be found relative to a context object, so without one
			// the result is null.
			if (contextObject == null)
				return null;

			//automatic system association
			return contextObject.GetAssociations(true, AssociationDirection.Normal, AllowedAssociationType.Reference, true)
							.Find(sysAssoc => ((INamedObject)sysAssoc).Name == associationId.Name);
		}

		private static bool IsSystemAssociationIdentifier(this Identifier<IAssociation> associationId)
		{
			// Only AssociationIdentifier instances can be system association identifiers.
			return associationId is AssociationIdentifier id && id.IsSystemAssociationIdentifier();
		}
	}
}
