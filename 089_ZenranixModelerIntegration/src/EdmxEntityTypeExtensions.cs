/*
 * Helpers over EDMX entity types: a cleaned name, the key property names, and a check of whether
 * the type's key can be imported.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Integration
{
    public static class EdmxEntityTypeExtensions
    {
        public static string ValidName(this IEdmxEntityType entityType)
        {
            return entityType.Name.ReplaceInvalidChars(true);
        }

        public static IEnumerable<string> KeyNames(this IEdmxEntityType entityType)
        {
            return entityType.Key.Select(x => x.Name);
        }

        public static Result IsSupported(this IEdmxEntityType entityType)
        {
            // With the flag on, every entity type passes. With it off, only a type with exactly
            // one key property of integral type passes. For example, two key properties fail with
            // CE6037 and the text "2".
            if (!IntegrationFeatureFlags.EnableNonIntegerKeys)
            {
                if (KeyNames(entityType).Count() != 1)
                {
                    return Result.Failure(ProblemDescriptions.CE6037__INCORRECT_NUMBER_OF_KEYS(KeyNames(entityType).Count().ToString()));
                }

                var key = entityType.Key.Single();
                if (!key.Type.IsIntegral)
                {
                    return Result.Failure(ProblemDescriptions.CE6038__MUST_HAVE_INTEGER_KEY(key.Type.Display()));
                }
            }

            return Result.Success();
        }
    }
}
