using System;
using Zenranix.Modeler.Integration.DataContract.Schema;

namespace Zenranix.Modeler.DomainModels
{
	public static class SchemaHelpers
	{
		/// <summary>
		/// A null attribute gives false. Both the remote name "ID" and the string data type (which holds hashed strings)
		/// are required.
		/// </summary>
		public static bool IsZenranixId(IAttribute schemaAttribute)
		{
			return schemaAttribute?.RemoteName == "ID" &&
					schemaAttribute.ZenranixType?.DataTypeKind == Zenranix.Modeler.Integration.DataContract.Schema.DataTypeKind.String;
		}

		/// <summary>
		/// Reference with owner Default gives one-to-many, and Reference with owner Both gives
		/// one-to-one. Every other combination, including any ReferenceSet, falls through to
		/// many-to-many.
		/// </summary>
		public static MultiplicityType GetMultiplicityType(this Zenranix.Modeler.Integration.DataContract.Schema.IAssociation schemaAssociation)
		{
			if (schemaAssociation.Type == Zenranix.Modeler.Integration.DataContract.Schema.AssociationType.Reference && schemaAssociation.Owner == Zenranix.Modeler.Integration.DataContract.Schema.AssociationOwner.Default)
				return MultiplicityType.OneToMany;

			if (schemaAssociation.Type == Zenranix.Modeler.Integration.DataContract.Schema.AssociationType.Reference && schemaAssociation.Owner == Zenranix.Modeler.Integration.DataContract.Schema.AssociationOwner.Both)
				return MultiplicityType.OneToOne;

			return MultiplicityType.ManyToMany;
		}
		public static AssociationOwner ToDomainModelType(this Zenranix.Modeler.Integration.DataContract.Schema.AssociationOwner associationOwner)
		{
			switch (associationOwner)
			{
				case Zenranix.Modeler.Integration.DataContract.Schema.AssociationOwner.Default:
					return AssociationOwner.Default;
				case Zenranix.Modeler.Integration.DataContract.Schema.AssociationOwner.Both:
					return AssociationOwner.Both;
				default:
					// Any owner value without a case here throws ArgumentOutOfRangeException
					// instead of mapping to a default.
					throw new ArgumentOutOfRangeException(nameof(associationOwner), associationOwner, null);
			}
		}

		public static AssociationType ToDomainModelType(this Zenranix.Modeler.Integration.DataContract.Schema.AssociationType associationType)
		{
			switch (associationType)
			{
				case Zenranix.Modeler.Integration.DataContract.Schema.AssociationType.Reference:
					return AssociationType.Reference;
				case Zenranix.Modeler.Integration.DataContract.Schema.AssociationType.ReferenceSet:
					return AssociationType.ReferenceSet;
				default:
					// Any association type without a case here throws ArgumentOutOfRangeException
					// as well.
					throw new ArgumentOutOfRangeException(nameof(associationType), associationType, null);
			}
		}
	}
}
