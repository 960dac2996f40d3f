/*
 * Turns an EDM entity set into a remote entity in the module's domain model, together with an
 * ODataEntity record registered on the consumed service. IsSupported reports, as a Result, whether
 * the set's element type declares exactly one key and that key is integral. ToODataEntity does not
 * repeat that check itself.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Data.Edm;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{

    public static class EdmEntitySetExtensions
    {
        public static string ValidName(this IEdmEntitySet entitySet)
        {
            return NameUtil.ReplaceInvalidChars(entitySet.ElementType.Name, true);
        }

        /// <summary>
        /// A null DeclaredKey yields an empty sequence, so IsSupported sees a count of 0 and fails
        /// instead of throwing.
        /// </summary>
        public static IEnumerable<string> KeyNames(this IEdmEntitySet entitySet)
            => entitySet.ElementType.DeclaredKey?.Select(x => x.Name) ?? Enumerable.Empty<string>();

        /// <summary>
        /// EntitySets can be imported if they have an Integer key
        /// </summary>
        public static Result IsSupported(this IEdmEntitySet entitySet)
        {
            // A composite key of two properties fails here with "2" in the message, and a missing
            // key fails with "0".
            if (KeyNames(entitySet).Count() != 1)
                return Result.Failure(ProblemDescriptions.CE6037__INCORRECT_NUMBER_OF_KEYS(KeyNames(entitySet).Count().ToString()));

            // Single cannot throw here because the count was just checked to be exactly one.
            var keyProperty = entitySet.ElementType.DeclaredKey.Single();

            if (!keyProperty.Type.IsIntegral())
                return Result.Failure(ProblemDescriptions.CE6038__MUST_HAVE_INTEGER_KEY(keyProperty.Type.Display()));

            return Result.Success();
        }

        public static ODataEntity ToODataEntity(this IEdmEntitySet entitySet, ConsumedODataService service)
        {
            var domainModel = service.GetModule().DomainModel;
            // The entity is named after the element type, while the OData record below keeps the
            // set's own name in EntitySet.
            var entityName = domainModel.GetUniqueEntityName(entitySet.ValidName());

            var entity = new Entity(domainModel, entityName)
            {
                IsRemote = true,
                RemoteSource = "odata",
                RemoteSourceDocumentId = (RemoteEntitySourceDocumentIdentifier)service.Identifier
            };

            var oDataEntity = new ODataEntity(service)
            {
                Name = entitySet.ElementType.Name,
                EntityId = entity.Identifier,
                EntitySet = entitySet.Name,
            };
            // EntityId is taken from the entity before that entity is added to the domain model at
            // the end.
            oDataEntity.KeyNames.AddRange(entitySet.KeyNames());
            service.Entities.Add(oDataEntity);

            service.GetModule().DomainModel.AddEntity(entity);

            return oDataEntity;
        }
    }
}
