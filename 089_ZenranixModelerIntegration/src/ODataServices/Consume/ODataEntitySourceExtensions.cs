/*
 * Validates an OData entity source: CheckService reports a missing consumed service, and CheckKey
 * compares the remote key parts with the key of the mapped schema entity. Key checks stop at the
 * first failing stage: empty part names first, then a set mismatch with a task that rebuilds the
 * key from the schema entity, and only then per-part type mismatches.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.ODataServices.Consume
{
    public static class ODataEntitySourceExtensions
    {
        public static Option<Problem> CheckService(this IODataEntitySource source)
        {
            // The problem is returned rather than added, leaving the caller to record it.
            if (source.ConsumedODataService != null)
            {
                return Option.None;
            }

            var problem = new Problem(ProblemSeverity.Error, ProblemDescriptions.CE6610__NO_CONSUMED_SERVICE_FOUND(source.EntityTypeName));
            problem.At(source.Container);

            return problem;
        }

        public static void CheckKey(this IODataEntitySource source, IProblems problems)
        {
            if (source.Key is null)
            {
                return;
            }

            // Key is non-null here; the remaining null checks cover a missing entity key or parts
            // list, which gives an empty list.
            List<EntityKeyPart> entityKeyParts = source.Key?.EntityKey?.Parts.EmptyIfNull().ToList() ?? [];
            List<string> remoteKeyParts = entityKeyParts.Select(p => p.RemoteName).ToList();
            if (remoteKeyParts.Any(string.IsNullOrEmpty))
            {
                problems.AddError(ProblemDescriptions.CE6661__KEY_PART_NAME_CANNOT_BE_EMPTY(source.Container.Name))
                    .At(source.Container);
                return;
            }

            List<string> mappedKeyParts = source.SchemaEntity?.Key?.EmptyIfNull().ToList() ?? [];
            string remoteKey = FormatKey(remoteKeyParts);
            string mappedKey = FormatKey(mappedKeyParts);
            // Order and duplicates are ignored, so remote [Id, Code] matches mapped [Code, Id].
            if (!remoteKeyParts.ToSet().SetEquals(mappedKeyParts))
            {
                // The attached task replaces the key with one created from the schema entity.
                problems.AddError(ProblemDescriptions.CE6684__KEY_PARTS_DONT_MATCH_MAPPED_ENTITY(source.Container.Name, remoteKey, mappedKey))
                    .At(source.Container)
                    .AddTasks(source.UpdateAction("key", () => source.Key = source.SchemaEntity.CreateKey()));
            }
            else
            {
                CheckKeyPartTypes(source, entityKeyParts, problems);
            }
        }

        private static void CheckKeyPartTypes(this IODataEntitySource source, IEnumerable<EntityKeyPart> entityKeyParts, IProblems problems)
        {
            foreach (EntityKeyPart keyPart in entityKeyParts)
            {
                // Key parts with no schema attribute of the same remote name are skipped, not
                // reported.
                var attr = source.SchemaAttributes.FirstOrDefault(a => a.RemoteName == keyPart.RemoteName);
                if (attr != null)
                {
                    DataType dataType = keyPart.Type.GetDataType();
                    DataTypeKind? dataTypeKind = attr.ZenranixType?.DataTypeKind.ToDataTypeKind();
                    // An attribute with no Zenranix type gives a null kind, which never equals a
                    // kind, so it is reported as a mismatch.
                    if (dataTypeKind != dataType.Kind)
                    {
                        problems.AddError(ProblemDescriptions.CE6695__KEY_PART_TYPE_DOES_NOT_MATCH_REMOTE_ATTRIBUTE_TYPE(keyPart.RemoteName, source.Container.Name, attr.OriginalType))
                            .At(source.Container)
                            .AddTasks(source.UpdateAction("key", () => source.Key = source.SchemaEntity.CreateKey()));
                    }
                }
            }
        }

        private static string FormatKey(IEnumerable<string> keyParts)
        {
            var remoteKeyParts = keyParts.ToList();
            // Joins the parts with CommaSeparated; an empty list shows <empty>, and a null join
            // result becomes an empty string.
            return remoteKeyParts.Any() ? remoteKeyParts.CommaSeparated() ?? "" : "<empty>";
        }
    }
}
