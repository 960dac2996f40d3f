/*
 * Walks the objects of one microflow or nanoflow for a single user role and gathers the entity
 * members it reads or updates, the entities it creates, commits or deletes, and the pages it
 * reaches. Each called flow is walked by a nested visitor of the same type, and PostProcessSubFlow
 * then merges that visitor's sets into the caller. After the walk, PostProcessCommits turns the
 * gathered sets into usage locations in a member collection and an entity collection. The sets are
 * filled only by Process, so PostProcessCommits gives useful results only after the flow has been
 * visited.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Security.MemberSecurityUsage;
using Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Security.SecurityUsage.Entity;
using Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Security.SecurityUsage.Member;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.PageSettingss;
using Zenranix.Modeler.WebUI.Visitors;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Security.SecurityUsage;

public class FlowSecurityUsageVisitor : ObjectVisitor
{
    private readonly IUserRole userRole;
    /// <summary>
    /// Holds attribute and association identifiers written by change items, with no entity
    /// attached; they become usage only when a committed entity owns a member with that identifier.
    /// </summary>
    public readonly HashSet<Identifier> updatedMembers;
    /// <summary>
    /// Pairs of entity identifier and member identifier that the flow reads, whether or not
    /// anything is committed.
    /// </summary>
    private readonly HashSet<(EntityIdentifier, Identifier)> readMembers;
    public readonly HashSet<IEntity> committedEntities;
    public readonly HashSet<IEntity> createdEntities;
    public readonly HashSet<IEntity> deletedEntities;
    public readonly HashSet<PageIdentifier> foundPages;
    /// <summary>
    /// Kept as a document so that its ID can limit which objects are processed.
    /// </summary>
    private readonly IDocument flow;
    /// <summary>
    /// When true, a page is recorded only if it resolves and the role is among its allowed roles.
    /// </summary>
    private readonly bool applyPageAccessChecks;

    public FlowSecurityUsageVisitor(IMicroflowBase flow, IUserRole userRole, bool applyPageAccessChecks = true)
    {
        this.userRole = userRole;
        this.updatedMembers = new HashSet<Identifier>();
        this.readMembers = new();
        this.committedEntities = new();
        this.createdEntities = new();
        this.deletedEntities = new();
        this.foundPages = new();
        this.flow = flow;
        this.applyPageAccessChecks = applyPageAccessChecks;
    }

    /// <summary>
    /// Accepts only objects inside this flow's own document, so called flows are never walked by
    /// this visitor but by their own nested one.
    /// </summary>
    protected override bool ShouldProcess(IDocumentObject obj)
        => obj.GetDocument() is { } doc && doc.ID == flow.ID;

    /// <summary>
    /// Merges this sub-flow visitor's results into the calling visitor. Pages are always passed up,
    /// and everything else depends on whether the sub-flow is a microflow with entity access turned
    /// off.
    /// </summary>
    private void PostProcessSubFlow(FlowSecurityUsageVisitor parent)
    {
        parent.foundPages.AddRange(foundPages);

        // A sub-flow that skips entity access covers the commits it makes, so members and
        // creations settled by those commits are dropped. Its reads, commits and deletes are not
        // passed up at all.
        if (flow is Microflow { ApplyEntityAccess: false })
        {
            // Matches identifiers against the attributes of any committed entity, not only one
            // particular entity.
            updatedMembers.RemoveWhere(m => committedEntities.Any(e => e.Attributes.Any(a => a.Identifier == m)));
            updatedMembers.RemoveWhere(m => committedEntities.Any(e => e.GetAssociations().Any(a => a.Identifier == m)));

            createdEntities.RemoveWhere(committedEntities.Contains);

            parent.updatedMembers.AddRange(updatedMembers);
            parent.createdEntities.AddRange(createdEntities);

            // Also clears what the caller gathered earlier. For example, if the caller sets
            // attribute A of entity E without committing and then calls such a microflow that
            // commits E, A is removed here, so no ReadWrite location is recorded for it.
            parent.updatedMembers.RemoveWhere(m => committedEntities.Any(e => e.Attributes.Any(a => a.Identifier == m)));
            parent.updatedMembers.RemoveWhere(m => committedEntities.Any(e => e.GetAssociations().Any(a => a.Identifier == m)));
            parent.createdEntities.RemoveWhere(committedEntities.Contains);
        }
        else
        {
            // With entity access applied, the sub-flow's usage counts as the caller's own.
            parent.updatedMembers.AddRange(updatedMembers);
            parent.committedEntities.AddRange(committedEntities);
            parent.readMembers.AddRange(readMembers);
            parent.createdEntities.AddRange(createdEntities);
            parent.deletedEntities.AddRange(deletedEntities);
        }
    }

    /// <summary>
    /// Turns the gathered sets into usage locations for the role, with this flow as the location.
    /// </summary>
    public void PostProcessCommits(MemberSecurityUsageCollection memberCollection, EntitySecurityUsageCollection entityCollection)
    {
        // Nothing is recorded for a microflow that skips entity access.
        if (flow is Microflow { ApplyEntityAccess: false })
        {
            return;
        }

        // Pairs each committed entity with each of its attributes whose identifier was updated.
        // For example, if E is committed with attributes A and B and only A is in updatedMembers,
        // one ReadWrite location is added for (E, A). Updates to entities that are never committed
        // add nothing.
        foreach ((IEntity entity, IAttr attribute) in committedEntities
                     .SelectMany(entity => entity.Attributes, (entity, attribute) => new { entity, attribute })
                     .Where(a => updatedMembers.Contains(a.attribute.Identifier)).Select(a => (a.entity, a.attribute)))
        {
            memberCollection.AddMemberSecurityUsageLocation(userRole, entity.Identifier, attribute.Identifier,
                MemberAccessRights.ReadWrite, flow);
        }

        // Same pairing as above, for associations of committed entities.
        foreach ((IAssociation association, IEntity entity) in committedEntities
                     .SelectMany(entity => entity.GetAssociations(), (entity, association) => new { entity, association })
                     .Where(a => updatedMembers.Contains(a.association.Identifier))
                     .Select(a => (a.association, a.entity)))
        {
            memberCollection.AddMemberSecurityUsageLocation(userRole, entity.Identifier, association.Identifier,
                MemberAccessRights.ReadWrite, flow);
        }

        foreach ((EntityIdentifier entity, Identifier member) in readMembers)
        {
            memberCollection.AddMemberSecurityUsageLocation(userRole, entity, member, MemberAccessRights.ReadOnly,
                flow);
        }

        // The create right is recorded only for entities that were both created and committed.
        foreach (var entity in createdEntities.Where(entity => committedEntities.Contains(entity)))
        {
            entityCollection.AddEntitySecurityUsageLocation(userRole, entity.Identifier, EntityRight.AllowCreate, flow);
        }

        // Deletions are recorded with no commit condition.
        foreach (var entity in deletedEntities)
        {
            entityCollection.AddEntitySecurityUsageLocation(userRole, entity.Identifier, EntityRight.AllowDelete, flow);
        }
    }

    /// <summary>
    /// Records what a single object contributes, then scans its expressions and hands it back to
    /// the base visitor.
    /// </summary>
    protected override void Process(IDocumentObject obj, Trace trace)
    {
        // Walks a called flow with a fresh visitor for the same role and settings, extending the
        // trace, then merges the results into this visitor. A reference that did not resolve
        // arrives as null and is skipped.
        void ProcessSubFlow(MicroflowBase? subFlow)
        {
            if (subFlow == null)
            {
                return;
            }

            var nestedVisitor = new FlowSecurityUsageVisitor(subFlow, userRole, applyPageAccessChecks);
            nestedVisitor.Visit(subFlow, trace.With(subFlow));
            nestedVisitor.PostProcessSubFlow(this);
        }

        // Nothing is recorded when the path's last entity cannot be resolved. Otherwise each step
        // adds its entity and association as read, and the final attribute is added against the
        // last entity.
        void ProcessAttributePath(AttributePath? attributePath)
        {
            if (attributePath?.GetLastStepEntity(obj) == null)
            {
                return;
            }

            if (attributePath.Steps != null)
            {
                foreach (var step in attributePath.Steps)
                {
                    readMembers.Add((step.EntityId, step.AssociationId));
                }
            }

            readMembers.Add((attributePath.GetLastStepEntity(obj).Identifier,
                attributePath.AttributeId));
        }

        switch (obj)
        {
            // Members used in the XPath constraint are collected by a separate visitor and counted
            // as reads.
            case DatabaseRetrieveSource { XPathConstraint: not null } retrieveAction:
                var xPathConstraintVisitor = new XPathConstraintUsageVisitor(obj, userRole);
                xPathConstraintVisitor.ProcessXPathConstraint(retrieveAction.EntityId, retrieveAction.XPathConstraint);

                readMembers.AddRange(xPathConstraintVisitor.ReadMembers);
                break;
            // The committed entity comes from the committed variable's data type. If it cannot be
            // resolved, the commit is ignored.
            case CommitAction action:
            {
                Variable variable = action.GetVariable();
                IEntity? entity = variable?.DataType.EntityId?.Resolve(action);
                if (entity == null)
                    break;

                committedEntities.Add(entity);
                break;
            }
            // Creating with commit counts as both created and committed, which PostProcessCommits
            // needs before it records the create right.
            case CreateChangeAction { Commit: CommitEnum.Yes or CommitEnum.YesWithoutEvents } createChangeAction:
                committedEntities.Add(createChangeAction.Entity);
                createdEntities.Add(createChangeAction.Entity);
                break;
            // Created but not committed, so no create right is recorded unless another action
            // commits the same entity.
            case CreateChangeAction { Commit: CommitEnum.No } createChangeAction:
                createdEntities.Add(createChangeAction.Entity);
                break;
            case ChangeAction { Commit: CommitEnum.Yes or CommitEnum.YesWithoutEvents } changeAction:
                committedEntities.Add(changeAction.Entity);
                break;
            // Only identifiers are stored here. The entity they belong to is matched later against
            // committed entities.
            case ChangeActionItem item:
            {
                if (item.AttributeId != null)
                {
                    updatedMembers.Add(item.AttributeId);
                }

                if (item.AssociationId != null)
                {
                    updatedMembers.Add(item.AssociationId);
                }

                break;
            }
            case InspectAttribute inspectAttribute:
            {
                if (inspectAttribute.AttributeId != null)
                {
                    readMembers.Add((inspectAttribute.Entity.Identifier, inspectAttribute.AttributeId));
                }

                break;
            }
            case SortItem { AttributePath: var attributePath }:
            {
                ProcessAttributePath(attributePath);
                break;
            }
            case AggregateAction { AttributeId: not null } aggregateAction:
            {
                readMembers.Add((aggregateAction.Entity.Identifier, aggregateAction.AttributeId));
                break;
            }
            case NanoflowCall nanoflowCall:
            {
                var subNanoflow = nanoflowCall.NanoflowId.Resolve(nanoflowCall.Container);
                ProcessSubFlow(subNanoflow);
                break;
            }
            // A callee that is not a MicroflowBase becomes null and is skipped.
            case MicroflowCall microflowCall:
            {
                ProcessSubFlow(microflowCall.Microflow as MicroflowBase);
                break;
            }
            case AssociationRetrieveSource associationRetrieveAction:
            {
                readMembers.Add((associationRetrieveAction.Entity.Identifier, associationRetrieveAction.AssociationId));
                break;
            }
            // With checks on, an unresolved page or one the role may not open is skipped. With
            // checks off, the identifier is added even if it does not resolve.
            case PageSettings { PageId: { } pageIdentifier }:
            {
                var page = pageIdentifier.Resolve(obj);
                if (applyPageAccessChecks && (page == null || !page.GetAllowedUserRoleIds().Contains(userRole.Identifier)))
                    break;
                foundPages.Add(pageIdentifier);
                break;
            }
            case IMaybePageProvider pageProvider:
            {
                var maybePage = pageProvider.GetPage();
                // A provider without a page is skipped whether or not checks are on.
                if (!maybePage.HasValue || (applyPageAccessChecks && !maybePage.Value.GetAllowedUserRoleIds().Contains(userRole.Identifier)))
                    break;

                foundPages.Add(maybePage.Value.Identifier);
                break;
            }
            case CreateListAction createListAction:
            {
                createdEntities.Add(createListAction.EntityId.Resolve(createListAction));
                break;
            }
            case DeleteAction deleteAction:
            {
                // The variable is looked up by name in the microflow that contains the action.
                var variable = deleteAction.GetMicroflow().FindVariable(deleteAction.DeleteVariableName);
                var entity = variable?.DataType.EntityId.Resolve(deleteAction);
                if (entity == null)
                    break;

                deletedEntities.Add(entity);
                break;
            }
        }

        // Runs for every processed object after the switch, so attributes and associations
        // referenced in any of its expressions count as reads.
        foreach ((var element, var expression, var setter) in obj.GetAllExpressions())
        {
            foreach ((var referencedEntity, var referencedAttributeIdentifier) in expression.FindReferencedAttributes())
            {
                readMembers.Add((referencedEntity.Identifier, referencedAttributeIdentifier));
            }

            foreach ((var referencedEntity, var referencedAssociation) in expression.FindReferencedAssociations())
            {
                readMembers.Add((referencedEntity.Identifier, referencedAssociation));
            }
        }
        base.Process(obj, trace);
    }
}
