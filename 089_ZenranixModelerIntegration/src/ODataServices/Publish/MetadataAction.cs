/*
 * Turns a published microflow into an OData EDM action. The return type and each parameter's data
 * type are mapped to EDM type references. Parameters are attached in order, and their description
 * annotations are collected along with the action's own. Entity types are not built here: the
 * caller's getEntityType resolves an entity identifier to an IEdmEntityType, so those types must
 * already exist when CreateEdmAction runs. Enumeration types are found by id among the service's
 * published enumerations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.OData.Edm;
using Microsoft.OData.Edm.Vocabularies;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
	internal class MetadataAction
	{
		private readonly PublishedMicroflow publishedMicroflow;

		public MetadataAction (PublishedMicroflow publishedMicroflow)
		{
			this.publishedMicroflow = publishedMicroflow;
		}

		/// <summary>
		/// Returns the action with its annotations beside it, not added to any model, so the caller
		/// has to register both.
		/// </summary>
		public Annotated<EdmAction> CreateEdmAction (Func<EntityIdentifier, IEdmEntityType> getEntityType)
		{
			// The microflow's container is the published OData service; its namespace qualifies
			// the action name and every enumeration type built below.
			var publishedODataService = publishedMicroflow.Container;

			var returnTypeReference = ReturnTypeReference (
				publishedMicroflow.ReturnType,
				publishedODataService,
				getEntityType
			);

			var edmAction = new EdmAction (
				publishedODataService.NamespaceName,
				publishedMicroflow.ExposedName,
				returnTypeReference
			);

			var annotations = new List<IEdmVocabularyAnnotation> ();

			foreach (var parameter in publishedMicroflow.Parameters) {
				var edmOperationParameter = ParameterMetadata(
					parameter,
					edmAction,
					publishedODataService,
					getEntityType
				);

				// Parameters are added in the order of publishedMicroflow.Parameters, which fixes
				// their order in the action signature.
				edmAction.AddParameter (edmOperationParameter.Value);
				annotations.AddRange (edmOperationParameter.Annotations);
			}

			// The list ends up with all parameter description annotations first, then the action's
			// own.
			annotations.AddRange (publishedMicroflow.CreateDescriptionAnnotations (edmAction));

			return new Annotated<EdmAction> (edmAction, annotations);
		}

		private static Annotated<EdmOperationParameter> ParameterMetadata (
			PublishedMicroflowParameter parameter,
			EdmAction edmAction,
			PublishedODataService publishedODataService,
			Func<EntityIdentifier, IEdmEntityType> getEntityType
		)
		{
			var typeReference = TypeReference (
				parameter.DataType,
				parameter.CanBeEmpty,
				publishedODataService,
				getEntityType
			);

			return Annotated<EdmOperationParameter>.WithDescription<EdmOperationParameter>(
				new EdmOperationParameter (edmAction, parameter.ExposedName, typeReference),
				parameter
			);
		}

		private static IEdmTypeReference ReturnTypeReference (
			Common.DataType dataType,
			PublishedODataService publishedODataService,
			Func<EntityIdentifier, IEdmEntityType> getEntityType
		)
		{
			// A void microflow gives a null return type, so the action is built with no return
			// type.
			if (dataType.IsVoid) {
				return null;
			}

			// Return nullability does not come from the model: a Boolean return is non-nullable,
			// and every other non-void return, such as an entity or a list, is nullable.
			var canBeEmpty = (! dataType.IsBoolean);

			return TypeReference (
				dataType,
				canBeEmpty,
				publishedODataService,
				getEntityType
			);
		}

		/// <summary>
		/// Picks an EDM type reference by the data type's kind; canBeEmpty sets the nullability of
		/// the entity, enumeration or primitive reference it produces.
		/// </summary>
		private static IEdmTypeReference TypeReference (
			Common.DataType dataType,
			bool canBeEmpty,
			PublishedODataService publishedODataService,
			Func<EntityIdentifier, IEdmEntityType> getEntityType
		)
		{
			EdmEntityTypeReference EntityTypeReference (EntityIdentifier parameterEntityId)
			{
				return new EdmEntityTypeReference (
					getEntityType (parameterEntityId),
					canBeEmpty
				);
			}

			// First throws if the service publishes no enumeration with this id. A new EdmEnumType
			// is built from the service namespace and the enumeration's exposed name instead of
			// reusing one from the model.
			EdmEnumTypeReference EnumTypeReference (Enumerations.EnumerationIdentifier parameterEnumerationId)
			{
				var publishedEnumeration = publishedODataService
					.Enumerations
					.First (r =>
						r.EnumerationId == parameterEnumerationId
					);

				return new EdmEnumTypeReference (new EdmEnumType (
						publishedODataService.NamespaceName,
						publishedEnumeration.ExposedName
					),
					canBeEmpty
				);
			}

			IEdmTypeReference odataType;

			switch (dataType.Kind) {
				case Common.DataTypeKind.List:
					// A list becomes a collection of entity references; canBeEmpty is applied to
					// the element entity reference.
					odataType = new EdmCollectionTypeReference (
						new EdmCollectionType (
							EntityTypeReference(dataType.EntityId)
						)
					);
					break;
				case Common.DataTypeKind.Object:
					odataType = EntityTypeReference(dataType.EntityId);
					break;
				case Common.DataTypeKind.Enumeration:
					odataType = EnumTypeReference(dataType.EnumerationId);
					break;
				default:
					// Every other kind is treated as primitive and handed to the factory with the
					// same nullability.
					odataType = EdmPrimitiveTypeReferenceFactory.Create (dataType, canBeEmpty);
					break;
			}

			return odataType;
		}
	}
}
