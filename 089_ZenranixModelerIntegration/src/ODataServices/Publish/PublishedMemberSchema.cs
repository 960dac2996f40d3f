/*
 * Builds the member-dependent pieces of the published OpenAPI description. These are the key text
 * inside entity paths, the $orderby and $select query parameters whose allowed values come from
 * attribute and id members, the path key parameters, and $expand items. StructuralPropertyName
 * decides which members may appear in the $orderby and $select enums.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Microsoft.OpenApi.Any;
using Microsoft.OpenApi.Models;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
    internal static class PublishedMemberSchema
    {
        /// <summary>
        /// Builds the text inside an entity path's parentheses. A single key member gives only its
        /// placeholder. Otherwise each key member becomes Name=placeholder, joined by commas: an
        /// int OrderId and a string Code give OrderId={OrderId},Code='{Code}'. With no key members
        /// the else branch joins nothing and returns an empty string.
        /// </summary>
        internal static string KeyProperties(this EntityType entityType)
        {
            var keyMembers = entityType.ChildMembers.Where(c => c.PartOfKey).ToList();

            if (keyMembers.Count == 1)
            {
                return Key(keyMembers[0]);
            }
            else
            {
                return string.Join(",", keyMembers.Select(k => k.ExposedName + "=" + Key(k)).ToArray());
            }
        }

        /// <summary>
        /// Each member that passes OrderByItem adds an ascending and a descending value, so a
        /// sortable Name yields "Name" and "Name desc". Form style with Explode false puts the
        /// chosen values comma-separated in one query value.
        /// </summary>
        internal static OpenApiParameter OrderByParameter(EntitySet entitySet)
        {
            return new OpenApiParameter
            {
                Name = "$orderby",
                In = ParameterLocation.Query,
                Description = "Order items by property values",
                Schema = new OpenApiSchema
                {
                    Type = "array",
                    UniqueItems = true,
                    Items = new OpenApiSchema
                    {
                        Type = "string",
                        Enum = entitySet.EntityType.ChildMembers.SelectMany(OrderByItem).ToList()
                    }
                },
                Style = ParameterStyle.Form,
                Explode = false
            };
        }

        private static IEnumerable<IOpenApiAny> OrderByItem(PublishedMember publishedMember)
        {
            var name = StructuralPropertyName(publishedMember);
            if (name.HasValue && publishedMember.IsSortable)
            {
                yield return new OpenApiString(name.Value);
                yield return new OpenApiString(name.Value + " desc");
            }
        }

        internal static OpenApiParameter SelectParameter(this EntitySet entitySet)
        {
            return new OpenApiParameter
            {
                Name = "$select",
                In = ParameterLocation.Query,
                Description = "Select properties to be returned",
                Schema = new OpenApiSchema
                {
                    Type = "array",
                    UniqueItems = true,
                    Items = new OpenApiSchema
                    {
                        Type = "string",
                        Enum = entitySet.EntityType.ChildMembers.SelectMany(SelectItem).ToList()
                    }
                },
                Style = ParameterStyle.Form,
                Explode = false
            };
        }

        /// <summary>
        /// The name is the exposed name, matching the {Name} placeholder that Key writes into the
        /// path.
        /// </summary>
        internal static OpenApiParameter KeyParameter(this PublishedMember publishedMember,
            PublishedODataService service)
        {
            return new OpenApiParameter
            {
                Name = publishedMember.ExposedName,
                In = ParameterLocation.Path,
                Required = true,
                Schema = OpenApiComponentsBuilder.MemberSchema(publishedMember, service)
            };
        }

        /// <summary>
        /// Only attributes and ids count as structural properties. Every other member gets None and
        /// is left out of the $select and $orderby enums.
        /// </summary>
        private static Option<string> StructuralPropertyName(PublishedMember member)
        {
            return member switch
            {
                PublishedAttribute attribute => Option.From(attribute.ExposedName),
                PublishedId id => Option.From(id.ExposedName),
                _ => Option.None
            };
        }

        private static IEnumerable<IOpenApiAny> SelectItem(PublishedMember member)
        {
            Option<string> structuralPropertyName = StructuralPropertyName(member);
            if (structuralPropertyName.HasValue)
            {
                yield return new OpenApiString(structuralPropertyName.Value);
            }
        }

        internal static IOpenApiAny ExpandItem(this PublishedAssociationEnd associationEnd)
        {
            return new OpenApiString(associationEnd.ExposedName);
        }

        /// <summary>
        /// Wraps the exposed name in braces as a path placeholder. Only string members not marked
        /// StringAsGuid get single quotes, so a string Code gives '{Code}' while an int Id or a
        /// GUID-flagged string gives {Id}.
        /// </summary>
        internal static string Key(PublishedMember member)
        {
            string id = "{" + member.ExposedName + "}";
            if (member.DataType.Kind != DataTypeKind.String
                || member is PublishedAttribute { StringAsGuid: true })
            {
                return id;
            }

            return "'" + id + "'";
        }
    }
}
