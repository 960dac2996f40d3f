/*
 * Abstract list operation that pairs one member of the list's entity, either an attribute or an
 * association, with an equality expression. Only the member identifiers are stored, in undo-aware
 * fields. The private Attribute and Association properties resolve them on each read, and Member
 * chooses between the two. Entity comes from the type of the list variable, so a change to that
 * variable changes which entity the member is checked against and which type the expression
 * expects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Microflows.PathExpressions;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Microflow = Zenranix.Modeler.Microflows.Microflow;

namespace Zenranix.Modeler.Microflows.Actions
{
    [ModelClass("Microflows", "InspectAttribute", SdkName = "Microflows$InspectAttribute")]
    public abstract class InspectAttribute : ListOperation, IPostprocess, IHasUsages
    {
        private readonly UndoAware<MicroflowExpression> _expression;
        private readonly UndoAware<AttributeIdentifier> _attributeId;
        private readonly UndoAware<AssociationIdentifier> _associationId;

        private IAttr Attribute
        {
            get
            {
                // Resolved from the stored identifier on every read; nothing is cached.
                return IdentifierUtil.Resolve(AttributeId, this);
            }
            set
            {
                // Only the identifier is kept, and assigning null clears it.
                AttributeId = value == null ? null : value.Apply(v => v.Identifier);
            }
        }

        private IAssociation Association
        {
            get
            {
                return IdentifierUtil.ResolveSystemAware(AssociationId, this, Entity);
            }
            set
            {
                AssociationId = value == null ? null : value.Apply(v => v.Identifier);
            }
        }
         
        public IEntity Entity
        {
            get
            {
                // Recomputed from the list variable on each access, so it follows any change to
                // that variable or its type.
                DataType type = GetListType();
                return IdentifierUtil.Resolve(type.EntityId, this);
            }
            
        }

        public IIdentifiable Member
        {
            get
            {
                // If both identifiers are set, the attribute wins; otherwise the association is
                // returned, or null.
                return Attribute??(IIdentifiable)Association;
            }
            set
            {
                // Both are cleared first so that at most one identifier is set afterwards; a null
                // value leaves both cleared.
                Attribute = null;
                Association = null;
                
                IAttr attribute = value as IAttr;

                if (attribute != null)
                {
                    Attribute = attribute;
                    return;
                }
                // Any non-null value that is not an attribute must be an association, or the cast
                // throws.
                Association = (IAssociation)value;
            }
        }

        public static bool IsValidMembersForFindOrFilter(IEntity entity, IIdentifiable member)
        {
            // Matching is by reference against the entity's filterable attributes and its
            // associations, so the member must be the same instance those lists return.
            var validAttributeMember = GetAttributes(entity).ToList().Exists(a => a == member);
            var validAssociationMember = GetAssociations(entity).ToList().Exists(a => a == member);
            return (validAttributeMember || validAssociationMember);
        }

        public static IEnumerable<IAttr> GetAttributes(IEntity entity)
        {
            // Includes inherited, hidden-in-allowed and calculated attributes, then keeps only
            // those that are filterable or calculated.
            return entity.GetAttributes(includeInheritedAttributes: true, includeHiddenInAllowedAttributes: true, includeCalculatedAllowedAttributes: true).Where(a => a.Capabilities.IsFilterable.Successful || a.IsCalculated);
        }

        public static IEnumerable<IAssociation> GetAssociations(IEntity entity)
        {
            return entity.GetAssociations();
        }

        public void Postprocess()
        {
            // Resolves the list entity the same way Entity does, so the expression is processed
            // with the type it is expected to produce.
            Expression?.PostProcess(
                CreateExpressionContextForEntity(
                    IdentifierUtil.Resolve(GetListType().EntityId, this)
                )
            );
        }

        public override void Check(IProblems problems)
        {
            // Errors from the base checks do not stop the checks below, but each check below
            // returns after its error, so at most one of them is reported.
            base.Check(problems);

            if (Member == null)
            {
                problems.AddError(ProblemDescriptions.CE0091__NO_MEMBER_SELECTED).At(this);
                return;
            }

            // Membership is checked only when the list resolves to an entity.
            if (Entity != null && !IsValidMembersForFindOrFilter(Entity, Member))
            {
                problems.AddError(ProblemDescriptions.CE0092__NOT_MEMBER_OF(Member.TypeAndName(false, true), Entity.TypeAndName(true, true))).At(this);
                return;
            }

            if (Expression == null)
            {
                problems.AddError(ProblemDescriptions.CE0093__NO_EQUALITY_EXPRESSION_ENTERED).At(this);
                return;
            }

            Expression.Check(this, problems, "Equals");
        }

        public IMicroflowExpressionContext CreateExpressionContextForEntity(Modeler.DomainModels.IEntity entity)
        {
            // An attribute member makes the expression expect that attribute's data type; a string
            // attribute, for example, expects a string.
            if (Attribute != null)
            {
                return Container.GetMicroflow().CreateExpressionContext(
                    Container.ScopeVariables,
                    new DataType[] { DataType.FromAttribute(Attribute) }
                );
            }
            if (entity != null && Association != null)
            {
                var expectedDataTypes = new List<DataType>();
                // For an association between entities A and B, a list of A expects an id of B, or
                // a list of B ids for a reference set; an unresolved other side leaves no expected
                // type.
                var otherSide = Association.OtherSide(entity);
                if (otherSide != null)
                {
                    if (Association.Type == AssociationType.ReferenceSet)
                        expectedDataTypes.Add(DataType.IdList(otherSide));
                    else
                        expectedDataTypes.Add(DataType.Id(otherSide));
                }
                return Container.CreateExpressionContext(expectedDataTypes.ToArray());
            }
            // No member, or an association without an entity, gives a context with no expected
            // type.
            return Container.CreateExpressionContext();
        }

        public override void RenameVariable(string oldName, string newName)
        {
            base.RenameVariable(oldName, newName);
            // The renamed expression is assigned back so that the change goes through the
            // undo-aware field.
            Expression = Expression?.RenameVariable(oldName, newName);
        }

        public override System.Collections.Generic.IEnumerable<string> GetUsedVariables()
        {
            // The list variable comes first, then the variables the expression refers to;
            // duplicates are not removed.
            var varibles = base.GetUsedVariables();
            if (Expression != null)
                varibles = varibles.Concat(Expression.GetReferredVariables());
            return varibles;
        }

        protected InspectAttribute(ListOperationAction container)
            : base(container)
        {
            // The expression and both identifiers start unset, so Member is null and Check reports
            // a missing member until one is chosen.
            _expression = new UndoAware<MicroflowExpression>(this, null);
            _attributeId = new UndoAware<AttributeIdentifier>(this, default(AttributeIdentifier));
            _associationId = new UndoAware<AssociationIdentifier>(this, default(AssociationIdentifier));
        }

        [ModelProperty("Expression", RetentionType.Containment, SdkName = "expression", Optional = true)]
        public MicroflowExpression Expression
        {
            get { return _expression.Value; }
            set { _expression.Value = value; }
        }

        [ModelProperty("Attribute", RetentionType.Containment, SdkName = "attribute", Optional = true)]
        public AttributeIdentifier AttributeId
        {
            get { return _attributeId.Value; }
            set { _attributeId.Value = value; }
        }

        [ModelProperty("Association", RetentionType.Containment, SdkName = "association", Optional = true)]
        public AssociationIdentifier AssociationId
        {
            get { return _associationId.Value; }
            set { _associationId.Value = value; }
        }

        public virtual void CollectUsages(AddUsageCallback addUsage)
        {
            // Both identifiers are reported even when unset; in that case the callback receives
            // their default value.
            addUsage(this, AttributeId, "Attribute");
            addUsage(this, AssociationId, "Association");
            
            if (Expression!= null)
            {
                Expression.CollectUsages(addUsage, this, "Expression");
            }
        }

        public override string GetHelpPageName()
        {
            return "list-operation";
        }
    }
}
