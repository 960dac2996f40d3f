/*
 * Writes one Java proxy source file for each entity in a module's domain model. Generate runs the
 * entities through a PLINQ query. WriteEntity renders the Entity template into proxiesDir for each
 * entity, and Generate appends the returned paths to generatedFiles. BuildEntityData builds the
 * template model from the entity's inherited and own members, its direct specializations and its
 * documentation, using AttributeData, AssociationData and JavaType for the per-member entries. The
 * injected template writer is the only shared state, and the parallel query may call it from
 * several threads at once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.CodeGeneration;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaActions.CodeGeneration
{
    [Service]
    internal class EntityProxyGenerator : IProxyGenerator
    {
        private readonly ITemplateWriter templateWriter;

        public EntityProxyGenerator(ITemplateWriter templateWriter)
        {
            this.templateWriter = templateWriter;
        }

        public void Generate(IModule module, string proxiesDir, List<string> generatedFiles)
        {
            // The query is lazy, so no file is written until AddRange enumerates it. Without
            // AsOrdered, the paths may reach generatedFiles in a different order from the
            // entities.
            var result = module.DomainModel.Entities
                .AsParallel()
                .Select(entity => this.WriteEntity(proxiesDir, entity));
            generatedFiles.AddRange(result);
        }

        private string WriteEntity(string proxiesDir, IEntity entity)
        {
            // An entity named "Order" is written to proxiesDir/Order.java.
            string path = Path.Combine (proxiesDir, entity.Name+ ".java");
            this.templateWriter.WriteTemplate (path, BuildEntityData (entity), Templates.Entity);
            return path;
        }

        private static object BuildEntityData(IEntity entity)
        {
            IModule module = entity.GetModule();
            // Inherited attributes are included so that Members covers the whole hierarchy.
            // Calculated attributes are left out.
            var attributes = entity.GetAttributes (includeInherited: true).FindAll (a => !a.IsCalculated);
            var associations = entity.GetAssociations (includeInherited: true);
            // This total is used later to find the last entry of Members, which gets a different
            // suffix.
            int memberCount = associations.Count + attributes.Count;
            // OfType gives attributes and associations a common element type so they can be
            // concatenated. Attributes come first, so the index used in Members runs over
            // attributes and then associations.
            var data = attributes.OfType<INamedObject>().Concat (associations);
            // Keeps only entities whose generalization is this entity, that is, its direct
            // specializations, in the sorted order.
            var specializations = entity.SortedSpecializationsIncludingSelf().FindAll (specialization => entity.Equals (specialization.GeneralizationBase.Generalization));
            // Unlike Members, the per-attribute data uses only the entity's own non-calculated
            // attributes.
            var writableAttributes = entity.GetAttributes (includeInherited: false).FindAll (a => !a.IsCalculated);
            // Own associations are kept when this entity is the parent or the association is owned
            // by both sides.
            var writableAssociations = entity.GetAssociations (includeInherited: false).FindAll (a => a.Parent == entity || a.Owner == AssociationOwner.Both);
            var documentationLines = CodeGenerationUtil.GetDocumentationLines(entity);
            // Suffix marks the end of the member list. With two attributes and one association,
            // memberCount is 3, so indexes 0 and 1 get "," and index 2 gets ";". HasParent is
            // based on the generalization id being set.
            return new {
                Namespace = CodeGenerationUtil.GetModulePackage (module) + ".proxies",
                AnyDocumentationLines = documentationLines.Any(),
                DocumentationLines = documentationLines,
                EntityName = entity.Name,
                QualifiedEntityName = module.Name + "." + entity.Name,
                QualifiedJavaEntityName = CodeGenerationUtil.JavaQualifiedName (entity),
                QualifiedParentName = entity.Generalization.Apply (CodeGenerationUtil.JavaQualifiedName),
                HasParent = entity.GeneralizationBase.GeneralizationId != null,
                ParentMemberName = entity.Name.LowerCaseFirst() + "ZenranixObject",
                AnyMembers = memberCount > 0,
                Members = data.Select((a, i) => new {
                    Name = a.Name,
                    MemberName = a is IAssociation ? (a as IAssociation).Identifier.ToString () : a.Name,
                    Suffix = i < memberCount - 1 ? "," : ";",
                }),
                AnySpecializations = specializations.Count > 0,
                Specializations = specializations.Select(specialization => new {
                    SpecializationId =  specialization.Identifier,
                    SpecializationQualifiedName = CodeGenerationUtil.JavaQualifiedName (specialization)
                }),
                IsPersistable = entity.Persistable,
                HasSpecializations = entity.HasSpecializations(),
                Attributes = writableAttributes.Select(AttributeData),
                Associations = writableAssociations.Select(a => AssociationData(a, entity))
            };
        }

        /// <summary>
        /// The referenced type is the association's other end: the child entity when this entity is
        /// the parent, otherwise the parent. A ReferenceSet wraps that type in a Java list, while
        /// Nested always keeps the single element type.
        /// </summary>
        private static object AssociationData(IAssociation association, IEntity entity) {
            bool isList = association.Type == AssociationType.ReferenceSet;
            string referenceTypeName = CodeGenerationUtil.JavaQualifiedName (association.Parent == entity ? association.ChildEntity : association.Parent);
            return new {
                AssociationName = association.Name,
                LowerCaseName = association.Name.ToLowerInvariant(),
                IsList = isList,
                ReferenceType = isList
                    ? JavaTypeNameUtil.ListOf (referenceTypeName)
                    : referenceTypeName,
                Nested = referenceTypeName
            };
        }

        /// <summary>
        /// Maps an attribute type to a fully qualified Java type name. AutoNumber shares Long, and
        /// HashedString shares String. Any other type, such as an enumeration or binary attribute,
        /// yields null; the template learns about those through EnumName and IsBinary.
        /// </summary>
        private static string JavaType(IAttributeType type)
        {
            if (type is LongAttributeType || type is AutoNumberAttributeType) {
                return JavaTypeNameUtil.GetFullyQualifiedName (Zenranix.Modeler.CodeGeneration.JavaType.Long);
            } 
            if (type is BooleanAttributeType) {
                return JavaTypeNameUtil.GetFullyQualifiedName (Zenranix.Modeler.CodeGeneration.JavaType.Boolean);       
            }
            if (type is DateTimeAttributeType) {
                return JavaTypeNameUtil.GetFullyQualifiedName (Zenranix.Modeler.CodeGeneration.JavaType.Date);
            }
            if (type is DecimalAttributeType) {
                return JavaTypeNameUtil.GetFullyQualifiedName (Zenranix.Modeler.CodeGeneration.JavaType.BigDecimal);
            }
            if (type is IntegerAttributeType) {
                return JavaTypeNameUtil.GetFullyQualifiedName (Zenranix.Modeler.CodeGeneration.JavaType.Integer);
            }
            if (type is StringAttributeType || type is HashedStringAttributeType) {
                return JavaTypeNameUtil.GetFullyQualifiedName (Zenranix.Modeler.CodeGeneration.JavaType.String);
            }
            return null;
        }

        /// <summary>
        /// EnumName is resolved only for enumeration attributes and is null for every other type.
        /// </summary>
        private static object AttributeData(IAttr attribute) {
            IAttributeType type = attribute.Type;
            var enumType = type as EnumerationAttributeType;
            return new {
                AttributeName = attribute.Name,
                LowerCaseName = attribute.Name.ToLowerInvariant(),
                AttributeType = JavaType(type),
                IsHashedString = type is HashedStringAttributeType,
                EnumName = enumType != null ? CodeGenerationUtil.JavaQualifiedName (enumType.EnumerationId.Resolve (attribute)) : null,
                IsBinary = type is BinaryAttributeType
            };
        }
    }
}
