/*
 * Walks page-side model objects (widgets, layouts, data sources, client actions, navigation home
 * pages) for one user role and records which entity and member access rights each object needs, as
 * read-only or read-write. Each object's trace is first narrowed to its allowed roles. Its
 * attribute paths and conditional expressions are recorded, then a type switch adds rights for
 * that kind of object. Microflows and nanoflows reached from the page are each analysed once by a
 * cached flow visitor, whose found pages are queued as new roots. Every result goes into the
 * shared member and entity usage collections.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Refs;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ColumnGrids;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SearchBars;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ImageViewers;
using Zenranix.Modeler.WebUI.Forms.Widgets.FileManagers;
using Zenranix.Modeler.WebUI.Forms.Widgets.FormCalls;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.ReferenceSelectors;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.ReferenceSelectors;
using Zenranix.Modeler.WebUI.Forms.Widgets.Texts;
using Zenranix.Modeler.WebUI.Navigation;
using Zenranix.Modeler.WebUI.Pages;
using Zenranix.Modeler.WebUI.Visitors;
using MxApplyEntityAccess = Zenranix.Modeler.Microflows.Microflow;
using MxNanoflow = Zenranix.Modeler.Microflows.Nanoflow;
using MxMicroflowCall = Zenranix.Modeler.Microflows.MicroflowCall;
using MxNanoflowCall = Zenranix.Modeler.Microflows.NanoflowCall;
using UsageKind = Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Security.SecurityUsage.Entity.EntityRight;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using static Zenranix.Modeler.WebUI.Visitors.ObjectVisitor;
using Zenranix.Modeler.XPathConstraints;
using Zenranix.Modeler.WebUI.Forms.Widgets.ImageUploaders;
using Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Security.MemberSecurityUsage;
using Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Security.SecurityUsage.Entity;
using Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Security.SecurityUsage.Member;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Util;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Security.SecurityUsage
{
    public class PageSecurityUsageVisitor : UserScopedProjectVisitor
    {
        /// <summary>
        /// The role whose access is being checked; every usage recorded by this visitor is filed
        /// under it.
        /// </summary>
        private readonly IUserRole userRole;
        private readonly MemberSecurityUsageCollection memberCollection;
        private readonly EntitySecurityUsageCollection entityCollection;
        /// <summary>
        /// Flow visitors keyed by flow identifier, so each referenced microflow or nanoflow is
        /// walked only once however many page objects point to it.
        /// </summary>
        private readonly Dictionary<Identifier, FlowSecurityUsageVisitor> flowSecurityUsageVisitorsCache;
        private readonly IFlowSecurityUsageVisitorFactory flowSecurityUsageVisitorFactory;

        /// <summary>
        /// The five System file document attributes that file-based widgets depend on; image
        /// viewers, file managers and image uploaders record all five against their entity.
        /// </summary>
        private static readonly AttributeIdentifier[] fileAttributes =
        {
            SystemModule.FileDocumentNameId,
            SystemModule.FileDocumentContentsId,
            SystemModule.FileDocumentFileIDId,
            SystemModule.FileDocumentDeleteAfterDownloadId,
            SystemModule.FileDocumentHasContentsId
        };

        /// <summary>
        /// Objects whose containing document is a microflow or nanoflow are skipped here; flows are
        /// instead walked by the flow visitors created in VisitMicroflowBaseReference.
        /// </summary>
        protected override bool ShouldProcess(IDocumentObject obj)
        {
            var container = obj.GetDocument();
            return container is not IMicroflowBase;
        }

        /// <summary>
        /// Order matters: the trace is narrowed first, so attribute paths, the type switch, flow
        /// visits, expression scanning and the base class's processing all see the restricted role
        /// set.
        /// </summary>
        protected override void Process(IDocumentObject obj, Trace trace)
        {
            if (obj is ISecuredElement securedElement)
            {
                // Narrowing the trace to this element's allowed roles keeps the restriction on
                // every step reached beneath it.
                trace = trace.WithRestrictionTo(securedElement.AllowedRoleIds);
            }

            VisitRelevantArbitraryMicroflows();
            VisitRelevantExpressions();

            switch (obj)
            {
                // Both the microflow and the resolved nanoflow are passed on; either may be
                // absent, and VisitMicroflowBaseReference returns at once for anything that is not
                // a flow. Members read by the XPath constraint are recorded read-only against the
                // widget's source entity.
                case WidgetValue { Microflow: var microflow } widgetValue:
                    VisitMicroflowBaseReference(microflow);
                    VisitMicroflowBaseReference(widgetValue.NanoflowId.Resolve(obj));
                    var memberUsage = new XPathConstraintUsageVisitor(obj, userRole);
                    memberUsage.ProcessXPathConstraint(widgetValue.GetSourceEntity()?.Identifier, widgetValue.XPathConstraint);

                    foreach (var (entity, id) in memberUsage.ReadMembers)
                    {
                        memberCollection.AddMemberSecurityUsageLocation(userRole, entity, id, MemberAccessRights.ReadOnly, obj);
                    }
                    
                    break;
                // Skipped when no attribute is set; if the page parameter does not resolve, a null
                // entity id is passed on.
                case ParameterAttributeUrlSegment parameter when parameter.AttributeId is not null:
                    memberCollection.AddMemberSecurityUsageLocation(userRole, parameter.PageParameterId?.Resolve()?.Type.EntityId, parameter.AttributeId, MemberAccessRights.ReadOnly, obj);
                
                    break;
                // The layout is visited with this call appended to the trace, so placeholders
                // inside it can find the call's arguments. The early return skips expression
                // scanning and base.Process for the call object itself.
                case LayoutCall layoutCall:
                    VisitNode(layoutCall.Layout, trace.With(layoutCall));
                    return;
                case Placeholder placeholder:
                {
                    // Takes all arguments of all layout calls on the trace and keeps the last one
                    // in trace order whose parameter matches this placeholder. When nested layouts
                    // both fill the same parameter, the later call in the trace wins; when none
                    // match, nothing is visited.
                    var call = trace.Steps.OfType<LayoutCall>().SelectMany(lc => lc.Arguments).LastOrDefault(arg => arg.ParameterId == placeholder.LayoutParameterIdentifier);
                    if (call is null) break;
                    VisitNode(call, trace);
                    break;
                }
                // Only data views bound to a page parameter. Each XPath constraint gets its own
                // usage visitor, and every association on the entity path is recorded against the
                // data view's entity rather than each step's entity.
                case DataViewSource { FormParameterId: not null } dataView:
                {
                    var xpathConstraintUsages = dataView.GetAllXPathConstraints();

                    foreach (var (_, xpathConstraint, _) in xpathConstraintUsages)
                    {
                        var constraintUsage = new XPathConstraintUsageVisitor(obj, userRole);
                        constraintUsage.ProcessXPathConstraint(dataView.EntityId, xpathConstraint);

                        foreach (var (entity, id) in constraintUsage.ReadMembers)
                        {
                            memberCollection.AddMemberSecurityUsageLocation(userRole, entity, id, MemberAccessRights.ReadOnly, obj);
                        }
                    }
  
                    foreach (var entityPathStep in dataView.EntityPath.Steps)
                    {
                        memberCollection.AddMemberSecurityUsageLocation(userRole, dataView.EntityId, entityPathStep.AssociationId, MemberAccessRights.ReadOnly, obj);
                    }
                    
                    break;
                }
                // A nanoflow is visited only when at least one of its allowed module roles belongs
                // to the user role.
                case MxNanoflow mx_nf:
                    if (!mx_nf.AllowedRoleIds.Any(ar => userRole.ModuleRoleIds.Contains(ar)))
                    {
                        break;
                    }
                    VisitMicroflowBaseReference(mx_nf);
                    break;
                // Only microflows that apply entity access reach this case; others match no case
                // and are recorded by the expression scan only.
                case MxApplyEntityAccess mx when mx.ApplyEntityAccess:
                    if (!mx.AllowedRoleIds.Any(ar => userRole.ModuleRoleIds.Contains(ar)))
                    {
                        break;
                    }
                    VisitMicroflowBaseReference(mx);
                    break;
                // Settings with a microflow id resolve it against the object; settings without one
                // fall through to the later MicroflowSettings case.
                case MicroflowSettings { MicroflowId: { } id } mf:
                    VisitMicroflowBaseReference(id.Resolve(obj));
                    break;
                case NanoflowSource ds:
                    var nanoflow = ds.NanoflowId.Resolve(ds);
                    VisitMicroflowBaseReference(nanoflow);
                    break;
                case EntityPathSource { EntityPath: not null } ep:
                    // Unlike the data view case, each association is recorded against the entity
                    // of its own path step.
                    foreach (var entityPathStep in ep.EntityPath.Steps)
                    {
                        memberCollection.AddMemberSecurityUsageLocation(userRole, entityPathStep.EntityId, entityPathStep.AssociationId, MemberAccessRights.ReadOnly, obj);
                    }
                    
                    break;
                case DynamicImageViewer imageViewer:
                    foreach (var attribute in fileAttributes)
                    {
                        memberCollection.AddMemberSecurityUsageLocation(userRole, imageViewer.EntityId, attribute, MemberAccessRights.ReadOnly, obj);
                    }

                    break;
                case FileManager fileManager:
                    // A download-only file manager needs read access; every other type also writes
                    // the file attributes.
                    var accessRights = fileManager.Type switch
                    {
                        FileManagerType.Download => MemberAccessRights.ReadOnly,
                        _ => MemberAccessRights.ReadWrite
                    };
                    foreach (var attribute in fileAttributes)
                    {
                        memberCollection.AddMemberSecurityUsageLocation(userRole, fileManager.Entity.Identifier, attribute, accessRights, obj);
                    }
                    
                    break;
                case ImageUploader imageUploader:
                    foreach (var attribute in fileAttributes)
                    {
                        memberCollection.AddMemberSecurityUsageLocation(userRole, imageUploader.FindEnclosingEntity().Identifier, attribute, MemberAccessRights.ReadWrite, obj);
                    }

                    break;
                case HomePageBase homePage:
                    VisitMicroflowBaseReference(homePage.Microflow);
                    break;
                // The result is not kept; the read or write usage for attribute references is
                // recorded earlier by VisitRelevantArbitraryMicroflows.
                case AttributeRef attributeRef:
                    attributeRef.ToPath();
                    break;
                case AssociationRef associationRef:
                    // Association references are recorded as read-write against the entity
                    // enclosing their entity reference.
                    memberCollection.AddMemberSecurityUsageLocation(userRole, associationRef.EntityRef.FindEnclosingEntity().Identifier, associationRef.AssociationId, MemberAccessRights.ReadWrite, obj);
                    break;
                case CallNanoflowClientAction mx_nf:
                    VisitMicroflowBaseReference(mx_nf.NanoflowId.Resolve(mx_nf));
                    break;
                case NanoflowCall nanoflowCall:
                    VisitMicroflowBaseReference(nanoflowCall.NanoflowId.Resolve(obj));
                    break;
                case MicroflowCall microflowCall:
                    VisitMicroflowBaseReference(microflowCall.Microflow);
                    break;
                case MicroflowSettings microflowSettings:
                    VisitMicroflowBaseReference(microflowSettings.MicroflowId.Resolve(obj));
                    break;
                case CreateObjectClientAction create:
                    // The created entity is the destination of the action's entity reference; a
                    // null identifier is passed on when it does not resolve.
                    var createEntity = create.EntityRef?.DestinationEntityId?.Resolve(create);
                    entityCollection.AddEntitySecurityUsageLocation(userRole, createEntity?.Identifier, UsageKind.AllowCreate, obj);
                    break;
                case DeleteClientAction delete:
                    entityCollection.AddEntitySecurityUsageLocation(userRole, delete.GetSourceEntity()?.Identifier, UsageKind.AllowDelete, obj);
                    break;
            }
            
            // Every expression on the object counts as a read: Item1 is the owning entity and
            // Item2 the attribute or association.
            foreach (var (containingObject, expression, _) in obj.GetAllExpressions())
            {
                foreach (var usage in expression.FindReferencedAttributes())
                {
                    memberCollection.AddMemberSecurityUsageLocation(userRole, usage.Item1.Identifier, usage.Item2, MemberAccessRights.ReadOnly, obj);
                }
                foreach (var usage in expression.FindReferencedAssociations())
                {
                    memberCollection.AddMemberSecurityUsageLocation(userRole, usage.Item1.Identifier, usage.Item2, MemberAccessRights.ReadOnly, obj);
                }
            }
            
            base.Process(obj, trace);
            return;

            // Ignores anything that is not a flow, and flows whose security excludes this user
            // role. A flow is walked only on its first reference, with the trace from that first
            // call. PostProcessCommits still runs on every reference. Pages the flow opens are
            // queued as new roots carrying the flow trace plus the current object.
            void VisitMicroflowBaseReference([AllowNull] IDocumentObject? microflowBase)
            {
                if (microflowBase is not IMicroflowBase baseMicroflowBase) return;
                if (baseMicroflowBase is ISecuredDocument securedDocument && !securedDocument.GetAllowedUserRoleIds().Contains(userRole.Identifier))
                {
                    return; // skip checking microflows that have security set that doesn't include the role
                }
                // Only microflows add their allowed roles to the trace; nanoflows keep the page
                // trace unchanged.
                var microflowTrace = baseMicroflowBase is IMicroflow mf ? trace.WithRestrictionTo(mf.AllowedRoleIds) : trace;
                
                if (!flowSecurityUsageVisitorsCache.TryGetValue(baseMicroflowBase.Identifier, out var microflowSecurityUsageVisitor))
                {
                    microflowSecurityUsageVisitor = flowSecurityUsageVisitorFactory.Create(baseMicroflowBase, userRole, true);
                    microflowSecurityUsageVisitor.Visit(microflowBase, microflowTrace.With(obj));
                    // The visitor is cached only after its walk has finished.
                    flowSecurityUsageVisitorsCache.Add(baseMicroflowBase.Identifier, microflowSecurityUsageVisitor);
                }
                microflowSecurityUsageVisitor.PostProcessCommits(memberCollection, entityCollection);
                
                foreach (var pageIdentifier in microflowSecurityUsageVisitor.foundPages)
                {
                    EnqueueRoot(pageIdentifier.Resolve(obj), microflowTrace.With(obj));
                }
            }
            
            // Only conditional settings that have a computed expression contribute, and each
            // attribute and association it references is recorded as read-only.
            void VisitRelevantExpressions()
            {
                if (obj is not IConditionalSettings conditionalSettings ||
                    conditionalSettings.ComputedExpression is not { } expression)
                    return;
                
                foreach (var usage in expression.FindReferencedAttributes())
                {
                    memberCollection.AddMemberSecurityUsageLocation(userRole, usage.Item1.Identifier, usage.Item2, MemberAccessRights.ReadOnly, obj);
                }
                foreach (var usage in expression.FindReferencedAssociations())
                {
                    memberCollection.AddMemberSecurityUsageLocation(userRole, usage.Item1.Identifier, usage.Item2, MemberAccessRights.ReadOnly, obj);
                }
            }

            // Three branches tried in order, and the first that applies returns: objects with an
            // attribute path, attribute references, then widget values with an attribute path.
            // Each branch records the associations along the path and then the final attribute.
            void VisitRelevantArbitraryMicroflows()
            {
                if (obj is IHaveAttributePath && ((IHaveAttributePath)obj).AttributePath is not null)
                {
                    var memberRef = (IHaveAttributePath)obj;
                    var path = memberRef.AttributePath;
                    // First match wins. Example: a reference selector in an editable data view
                    // needs only read access on the attribute it displays, while stepAccess below
                    // gives its association steps read-write access. A non-editable grid column
                    // falls through to the editable-context check.
                    var requiredAccess = memberRef switch
                    {
                        GridColumn { Editable: true } => MemberAccessRights.ReadWrite,
                        ReferenceSelector or InputReferenceSetSelector or ClientTemplateParameter => MemberAccessRights.ReadOnly,
                        ConditionallyEditableWidget { Editable: EditableEnum.Never } => MemberAccessRights.ReadOnly,
                        SearchField or StaticOrDynamicString => MemberAccessRights.ReadOnly,
                        _ => memberRef.IsInEditableContext()
                            ? MemberAccessRights.ReadWrite
                            : MemberAccessRights.ReadOnly
                    };
                    // Association steps need write access only for reference and reference set
                    // selectors that are editable and placed in an editable context; all other
                    // path owners read their steps.
                    var stepAccess = memberRef switch
                    {
                        ReferenceSelector { Editable: EditableEnum.Never } or InputReferenceSetSelector { Editable: EditableEnum.Never } =>
                            MemberAccessRights.ReadOnly,
                        ReferenceSelector or InputReferenceSetSelector => memberRef.IsInEditableContext()
                            ? MemberAccessRights.ReadWrite
                            : MemberAccessRights.ReadOnly,
                        _ => MemberAccessRights.ReadOnly
                    };

                    if (memberRef.AttributePath.Steps is not null)
                    {
                        foreach (var step in memberRef.AttributePath.Steps)
                        { 
                            memberCollection.AddMemberSecurityUsageLocation(userRole, step.EntityId, step.AssociationId, stepAccess, obj);
                        }
                    }

                    // The attribute is recorded against the source entity when there is one,
                    // otherwise against the enclosing entity, not against the entity at the end of
                    // the path.
                    var entity = memberRef.GetSourceEntity()?.Identifier ?? memberRef.FindEnclosingEntity().Identifier;

                    memberCollection.AddMemberSecurityUsageLocation(userRole, entity, memberRef.AttributePath.AttributeId, requiredAccess, obj);
                    return;
                }
                
                if (obj is AttributeRef attrRef)
                {
                    var path = attrRef.ToPath();
                    
                    if (path.Steps is not null)
                    {
                        foreach (var step in path.Steps)
                        { 
                            // Association steps of an attribute reference are always recorded as
                            // read-write, whatever the editability.
                            memberCollection.AddMemberSecurityUsageLocation(userRole, step.EntityId, step.AssociationId, MemberAccessRights.ReadWrite, obj);
                        }
                    }
                    
                    // A container whose inherited editability is Never forces read-only, as does
                    // being outside an editable context.
                    var isNeverEditable =
                        attrRef.Container is IConditionallyEditable symbolContainer &&
                        symbolContainer.GetEditableInherited() == EditableEnum.Never;
                    var requiredAccess = isNeverEditable || attrRef.IsInEditableContext() is false
                        ? MemberAccessRights.ReadOnly
                        : MemberAccessRights.ReadWrite;
                    
                    // The attribute belongs to the entity reached by the last path step; without
                    // steps it falls back to the enclosing entity.
                    var enclosing = path.GetLastStepEntity(obj)?.Identifier ?? attrRef.FindEnclosingEntity()?.Identifier;
                    memberCollection.AddMemberSecurityUsageLocation(userRole, enclosing, path.AttributeId, requiredAccess, obj);
                    return;
                }
                
                if (obj is not WidgetValue widgetValue || widgetValue.AttributePath is null)
                    return;
                
                var path2 = widgetValue.AttributePath;

                if (path2.Steps is not null)
                {
                    foreach (var step in path2.Steps)
                    {
                        // As with attribute references, widget value path steps are always
                        // recorded as read-write.
                        memberCollection.AddMemberSecurityUsageLocation(userRole, step.EntityId, step.AssociationId, MemberAccessRights.ReadWrite, obj);
                    }
                }
                
                // Falls back to the widget's source entity when the path has no last step entity;
                // the attribute itself needs write access only inside an editable context.
                var enclosing2 = path2.GetLastStepEntity(obj)?.Identifier ?? widgetValue.GetSourceEntity()?.Identifier;
                memberCollection.AddMemberSecurityUsageLocation(userRole, enclosing2, path2.AttributeId, widgetValue.IsInEditableContext() ? MemberAccessRights.ReadWrite : MemberAccessRights.ReadOnly, obj);
            }
        }
    }
}
