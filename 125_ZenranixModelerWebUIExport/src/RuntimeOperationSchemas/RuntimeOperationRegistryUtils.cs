/*
 * Builds parts of a runtime operation description for data sources, XPath constraints and
 * microflows. One part is an XPath retrieval string built from an entity path; the others are maps
 * from parameter name to a list of storage-form type strings. Entity-path sources report one
 * CurrentObject parameter, typed by the context entity, whenever the path has steps. XPath sources
 * gather the constraint's own parameters first and add CurrentObject after them. Allowed role sets
 * are assigned to an operation only when the project's security level is not CheckNothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Export.Nanoflows;
using Zenranix.Modeler.WebUI.Export.Util;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.XPath;
using Zenranix.Modeler.WebUI.Pages;
using Zenranix.Modeler.WebUI.RuntimeOperationSchemas;
using Zenranix.Modeler.WebUI.Util;
using Zenranix.Modeler.XPathConstraints;
using DataType = Zenranix.Modeler.Common.DataType;

namespace Zenranix.Modeler.WebUI.Export.RuntimeOperationSchemas
{
    public static class RuntimeOperationRegistryUtils
    {
        public static string ToXPath(this EntityPathSource source)
        {
            // Stays empty when the path has no steps, so the result is just "//" plus the entity
            // name with no constraint.
            var contextEntity = "";
            if (source.EntityPath.HasSteps)
            {
                // Lists names from the source entity outward: for source A with steps (A_B, B) and
                // (B_C, C) this gives [A, A_B, B, B_C, C].
                IEnumerable<string> ids = source.EntityPath.Steps.SelectMany(s => new[]
                {
                    s.AssociationId.FullName,
                    s.EntityId.FullName
                }).Prepend(source.GetSourceEntity().FullName);

                // Reversing gives [C, B_C, B, A_B, A], and Skip(1) drops C, so the path is read
                // from the retrieved entity back toward the source. SkipLast then trims the tail,
                // where the source entity now sits, and the remaining path is compared with the
                // current object.
                contextEntity = "[" + string.Join("/", ids.Reverse().Skip(1).SkipLast()) + "='[%CurrentObject%]']";
            }

            return "//" + source.EntityId.FullName + contextEntity;
        }
        public static Dictionary<string, IEnumerable<string>> ExtractQueryParameters(DataViewSource dataViewSource)
        {
            // When the page's form parameter has an entity, that entity, not the path's own source
            // entity, becomes the type of CurrentObject.
            var entityId = dataViewSource.GetFormParameter()?.Type.EntityId;
            if (entityId == null)
            {
                // Without a form parameter entity, the path source's own source entity is used as
                // the context.
                return ExtractQueryParameters((EntityPathSource)dataViewSource);
            }

            return ExtractQueryParameters(dataViewSource.EntityPath, entityId);
        }

        public static Dictionary<string, IEnumerable<string>> ExtractQueryParameters(EntityPathSource entityPathSource)
        {
            return ExtractQueryParameters(entityPathSource.EntityPath, entityPathSource.GetSourceEntity()?.Identifier);
        }

        private static Dictionary<string, IEnumerable<string>> ExtractQueryParameters(EntityPath entityPath, EntityIdentifier contextEntity)
        {
            // A path without steps never walks from a context object, so no parameters are
            // reported.
            if (!entityPath.HasSteps)
            {
                return new Dictionary<string, IEnumerable<string>>();
            }

            return new Dictionary<string, IEnumerable<string>>
            {
                { "CurrentObject", GetCurrentObjectParameterTypes(contextEntity)}
            };
        }

        public static Dictionary<string, IEnumerable<string>> ExtractQueryParameters(XPathSourceBase xPathSourceBase)
        {
            var sourceEntity = xPathSourceBase.GetSourceEntity();
            // CurrentObject is needed either to walk a path from the context object or because the
            // constraint references the token directly.
            var hasCurrentObject = xPathSourceBase.EntityPath.HasSteps || (xPathSourceBase.XPathConstraint?.UsesRuntimeToken(RuntimeTokens.CURRENT_OBJECT_TOKEN) ?? false);
            var parameters = ExtractQueryParameters(Option.From(xPathSourceBase.XPathConstraint));
            if (hasCurrentObject)
            {
                // Added after the constraint's parameters; Dictionary.Add throws if one of those
                // is already named CurrentObject.
                parameters.Add("CurrentObject", GetCurrentObjectParameterTypes(sourceEntity.Identifier));
            }

            return parameters;
        }

        public static Dictionary<string, IEnumerable<string>> ExtractQueryParameters(Option<XPathConstraint> xPathConstraint)
        {
            // ToDictionary throws if two gathered parameters share a name; each value holds
            // exactly one type string.
            return XPathUtils.GatherQueryParametersFor(xPathConstraint)
                .ToDictionary(
                    x => x.Item1,
                    x =>
                    {
                        DataType dataType;
                        // Association members become parameters of the associated entity. A
                        // Reference keeps the step's single-object type, and any other association
                        // type becomes a list of that entity.
                        if (x.Item2.Member is AssociationStep associationStep)
                        {
                            dataType = associationStep.Association.Type == AssociationType.Reference
                                ? associationStep.Type
                                : DataType.List(associationStep.Type.EntityId);
                        }
                        else
                        {
                            // Non-association members give their own type; without a member, the
                            // gathered parameter's own type is used.
                            dataType = x.Item2.Member == null ? x.Item2.Type : x.Item2.Member.Type;
                        }

                        return (IEnumerable<string>)new List<string>
                        {
                            dataType.ToStorage()
                        };
                    });
        }

        public static IEnumerable<string> GetCurrentObjectParameterTypes(EntityIdentifier entityId)
        {
            return new List<string>
            {
                DataType.Object(entityId).ToStorage()
            };
        }

        public static void ApplyConditionalVisibilityRoles(IDocumentObject element, IExportContext context,
            RuntimeOperation operation)
        {
            // With CheckNothing the operation's role sets are not assigned at all, so whatever
            // value they already hold stays.
            if (element.GetProject().Security.SecurityLevel == Zenranix.Modeler.Projects.Security.SecurityLevel.CheckNothing)
            {
                return;
            }

            operation.AllowedUserRoleSets = element.CalculateAllowedUserRoleSets(context);
        }

        public static List<string> GetObjectsParameterTypes(EntityIdentifier entityId)
        {
            return new List<string>
            {
                DataType.List(entityId).ToStorage()
            };
        }

        public static Dictionary<string, IEnumerable<string>> GetMicroflowParameters(IMicroflow microflow)
        {
            // Keyed by parameter name, so a duplicate name would make ToDictionary throw; each
            // entry carries one storage type string.
            return microflow.GetParameters().ToDictionary(
                parameter => parameter.Name,
                parameter => (IEnumerable<string>)new List<string> { parameter.Type.ToStorage() }
                );
        }
    }
}
