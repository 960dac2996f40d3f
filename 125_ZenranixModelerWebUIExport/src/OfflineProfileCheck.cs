/*
 * Validates every navigation profile marked offline by walking the pages reachable from its entry
 * points and recording an error for each widget, data source, action or microflow call the profile
 * cannot support. Check picks the offline profiles. CheckProfile creates one OfflinePageVisitor
 * per profile, runs it from each distinct role entry point, and then checks the sync modes of
 * generalization and specialization configs. The visitor's Process applies a chain of type-based
 * rules to each object. Rules that return early skip the remaining rules and base.Process for that
 * object; the others record errors and fall through. Sync-mode decisions use a dictionary built
 * from the profile's OfflineEntityConfigs, and every page error carries a "Path to page" detail
 * built from the visit trace.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Navigation;
using Zenranix.Modeler.WebUI.Navigation;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Changes;
using Zenranix.Modeler.Projects.Checks;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using AssociationSource = Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.AssociationSource;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.XPath;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ColumnGrids;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SortBars;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ReferenceSetSelectors;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ListViews;
using Zenranix.Modeler.WebUI.Forms.Widgets.FileManagers;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.ReferenceSelectors;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.ReferenceSelectors;
using Zenranix.Modeler.WebUI.Offline;
using Zenranix.Modeler.WebUI.Projects;
using Zenranix.Modeler.WebUI.Visitors;
using Zenranix.Modeler.XPathConstraints;
using MoreLinq.Experimental;
using ProjectUtil = Zenranix.Modeler.WebUI.Projects.ProjectUtil;

namespace Zenranix.Modeler.WebUI.Export
{
    [Service]
    public partial class OfflineProfileCheck : IProjectCheck
    {
        /// <summary>
        /// Constant weight reported to the check framework; it is the same for every project.
        /// </summary>
        public int Weight
        {
            get { return 4; }
        }

        /// <summary>
        /// Calls CheckProfile once for each profile whose GetIsOffline is true, so profiles that
        /// are not offline produce no problems here.
        /// </summary>
        public void Check(IProject project, ProjectChanges changes, IProblems problems, CancellationToken cancellationToken)
        {
            foreach (NavigationProfileBase item in ProjectUtil.GetNavigation(project).Profiles.Where(profile => profile.GetIsOffline()))
            {
                var profile = item;
                CheckProfile(project, problems, profile);
            }
        }

        /// <summary>
        /// Nothing to release: the visitor and its config map are created inside CheckProfile for
        /// each profile and are not kept between runs.
        /// </summary>
        public void OnProjectClosed()
        {
        }

        /// <summary>
        /// Walks every page reachable from the profile's entry points (one per user role, each
        /// document once), then checks the sync modes of the specializations.
        /// </summary>
        private static void CheckProfile(IProject project, IProblems problems, NavigationProfileBase profile)
        {
            // A fresh visitor per profile keeps its entity config map and sync-mode answers
            // specific to this profile.
            var visitor = new OfflinePageVisitor(problems, profile);
            // SelectNotNull drops roles that have no entry point in this profile. Each walk starts
            // a new Trace that begins with the profile, so error path details start there.
            project.Security.UserRoles
                .SelectNotNull(role => profile.GetEntryPoint(role))
                .Distinct()
                .ForEach(entryPoint => visitor.Visit(entryPoint, new ObjectVisitor.Trace().With(profile)));
            // Runs after all entry points have been walked and works from the profile's configs
            // alone, so it reports config conflicts even for entities no page uses.
            visitor.VerifySpecializationsOfOfflineGeneralizationsAreOfflineToo();
        }

        /// <summary>
        /// Page walker for one profile. ShouldProcess filters what reaches Process, Process applies
        /// the offline rules, and the private Check helpers return false when Process should stop
        /// handling the current object.
        /// </summary>
        private class OfflinePageVisitor : ProjectVisitor
        {
            private readonly IProblems problems;
            private readonly NavigationProfileBase profile;
            /// <summary>
            /// Keyed by EntityId. ToDictionary needs each entity to appear at most once in
            /// OfflineEntityConfigs and throws on a duplicate. A missing key means the entity has
            /// no config in this profile.
            /// </summary>
            private readonly Dictionary<EntityIdentifier, OfflineEntityConfig> entityConfigMap;

            public OfflinePageVisitor(IProblems problems, NavigationProfileBase profile)
            {
                this.problems = problems;
                this.profile = profile;
                entityConfigMap = profile.OfflineEntityConfigs.ToDictionary(config => config.EntityId);
            }

            protected override bool ShouldProcess(IDocumentObject obj)
            {
                // MicroflowCall objects never reach Process. Nanoflow-to-microflow calls are
                // instead checked through their MicroflowCallAction, which reads the call from its
                // own MicroflowCall property.
                if (obj is MicroflowCall)
                {
                    return false;
                }
                var microflowAction = obj as ActionActivity;
                if (microflowAction is { Disabled: true })
                {
                    // Skip the disabled microflow action
                    return false;
                }
                return base.ShouldProcess(obj);
            }

            /// <summary>
            /// Rules are tested in order and one object can collect several errors. The rules that
            /// return leave out both the later rules and the base.Process call at the end for that
            /// object.
            /// </summary>
            protected override void Process(IDocumentObject obj, Trace trace)
            {
                // The && binds tighter than ||, so client actions are rejected only when
                // IsForbiddenOffline is true. Selectors and file managers are always rejected. The
                // error names the object's type.
                if ((obj is ReferenceSetSelector || obj is InputReferenceSetSelector || obj is FileManager) || obj is ClientAction clientAction && clientAction.IsForbiddenOffline())
                {
                    RecordError(trace, ProblemDescriptions.CE1347__CANNOT_USED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE(Description.Type(obj))).At(obj);
                    return;
                }
                // Stops when the signature check fails. An unresolved microflow also gives false
                // there, so processing stops without recording an error.
                if (obj is SelectorMicroflowSource selectorMicroflowSource && !CheckMicroflowSignature(selectorMicroflowSource.DataSourceMicroflowSettings.MicroflowId.Resolve(obj), trace, obj))
                {
                    return;
                }
                // A custom widget that is not offline capable always stops processing. The error
                // is recorded only when its type is supported on the form that holds it; otherwise
                // the method returns without an error.
                if (obj is CustomWidget customWidget && !customWidget.Type.OfflineCapable)
                {
                    if (customWidget.Type.IsSupportedOn(customWidget.GetForm()))
                    {
                        RecordError(trace, ProblemDescriptions.CE9269__CUSTOM_WIDGET_NOT_OFFLINE_CAPABLE_CANNOT_USED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE(customWidget.Type.Name)).At(customWidget);
                    }
                    return;
                }
                // Each helper in this group returns false to stop processing the object. A true
                // result lets the rules below and base.Process run.
                if (obj is WidgetValue widgetValue && !CheckWidgetValue(widgetValue, trace))
                {
                    return;
                }
                if (obj is DataView dataView && !CheckDataSource(dataView.DataSource, trace))
                {
                    return;
                }
                if (obj is ListView listView && !CheckListView(listView, trace))
                {
                    return;
                }
                if (obj is Grid grid && !CheckDataSource(grid.DataSource, trace))
                {
                    return;
                }
                if (obj is SelectorDatabaseSource selectorXPathSource && !CheckReferenceSelector(selectorXPathSource, trace))
                {
                    return;
                }
                // Paths with zero or one step pass. Two or more steps give an error that is
                // attached to the source's container rather than to the source itself.
                if (obj is EntityPathSource { EntityPath: not null } entityPathSource)
                {
                    if (entityPathSource.EntityPath.Apply(path => path.Steps.Count > 1, false))
                    {
                        RecordError(trace, ProblemDescriptions.CE4777__ENTITY_PATHS_WITH_MULTIPLE_STEPS_CANNOT_USED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE).At(entityPathSource.Container);
                    }
                }
                // Stricter than the general attribute-path rule below: a grid column fails with
                // even a single step. A one-step column therefore gets this error only, while a
                // two-step column gets both.
                if (obj is GridColumn { AttributePath.HasSteps: true })
                {
                    RecordError(trace, ProblemDescriptions.CE2282__ATTRIBUTE_PATHS_GRID_COLUMNS_CANNOT_USED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE).At(obj);
                }
                // The result is ignored, so a failed signature check here still lets the remaining
                // rules and base.Process run.
                if (obj is MicroflowSettings settings && settings.MicroflowId is not null)
                {
                    CheckMicroflowSignature(settings.MicroflowId.Resolve(obj), trace, obj);
                }
                // The checks inside are independent. For example, a two-step sort path to a
                // calculated attribute records three errors: multiple steps, sorting on a path,
                // and calculated attribute.
                if (obj is IHaveAttributePath { AttributePath: not null } withAttributePath)
                {
                    if (withAttributePath.AttributePath.Steps.Count > 1)
                    {
                        RecordError(trace, ProblemDescriptions.CE6206__ATTRIBUTE_PATHS_WITH_MULTIPLE_STEPS_CANNOT_USED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE).At(withAttributePath);
                    }
                    if (obj is GridSortItem && withAttributePath.AttributePath.HasSteps)
                    {
                        RecordError(trace, ProblemDescriptions.CE1477__ATTRIBUTE_PATHS_CANNOT_USED_SORTING_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE).At(withAttributePath);
                    }
                    // The resolved attribute is tested twice, once for autonumber type and once
                    // for being calculated; both errors can fire together.
                    IAttr attribute = withAttributePath.AttributePath.Resolve(withAttributePath);
                    if (attribute.Type is AutoNumberAttributeType)
                    {
                        RecordError(trace, ProblemDescriptions.CE9899__AUTONUMBER_ATTRIBUTES_CANNOT_USED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE).At(withAttributePath);
                    }
                    if (attribute.IsCalculated)
                    {
                        RecordError(trace, ProblemDescriptions.CE5048__CALCULATED_ATTRIBUTES_CANNOT_USED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE).At(withAttributePath);
                    }
                    if (obj is ReferenceSelector)
                    {
                        // Only the first step's association is tested. If it does not resolve, the
                        // null fails the property pattern and no error is recorded.
                        IAssociation association = withAttributePath.AttributePath.Steps[0].AssociationId.Resolve(obj);
                        if (association is { Owner: AssociationOwner.Both })
                        {
                            RecordError(trace, ProblemDescriptions.CE1202__ASSOCIATIONS_WITH_OWNER_BOTH_CANNOT_USED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE).At(withAttributePath);
                        }
                    }
                }
                // The var pattern matches whatever the property holds, so the Any() call decides.
                // A non-empty specialization page list records an error and stops processing.
                if (obj is OpenPageClientAction { PagesForSpecializations: var openPage } && openPage.Any())
                {
                    RecordError(trace, ProblemDescriptions.CE5257__EDIT_BUTTONS_WITH_PAGES_SPECIALIZATIONS_CANNOT_USED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE).At(obj);
                    return;
                }
                if (obj is ChangeItemsAction changeAction)
                {
                    // Records one error per offending item. Two items whose associations have
                    // owner Both therefore produce two identical errors on the same action.
                    changeAction.Items.Where(i => i.Association is { Owner: AssociationOwner.Both }).ForEach(_ =>
                    {
                        RecordError(trace, ProblemDescriptions.CE8221__ASSOCIATIONS_WITH_OWNER_BOTH_CANNOT_CHANGED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE).At(changeAction);
                    });
                }
                if (obj is RetrieveAction retrieve)
                {
                    // Only database retrieves are checked. The results of both checks are ignored,
                    // and "XPath Constraint" names the property that any XPath error is attached
                    // to.
                    if (retrieve.RetrieveSource is DatabaseRetrieveSource databaseRetrieveSource)
                    {
                        CheckSpecializationsWithDifferentSyncMode(databaseRetrieveSource.EntityId, trace);
                        CheckXPathConstraint(databaseRetrieveSource.XPathConstraint, trace, databaseRetrieveSource.EntityId, databaseRetrieveSource, "XPath Constraint");
                    }
                }

                if (obj is DeleteAction deleteAction)
                {
                    // Both delete checks skip silently when the deleted entity cannot be found. A
                    // persistable entity then goes through the association delete-behavior check,
                    // and a non-persistable one is rejected.
                    CheckDeleteAction(deleteAction, trace);
                }
                if (obj is DeleteClientAction deleteClientAction)
                {
                    CheckDeleteClientAction(deleteClientAction, trace);
                }

                // Only calls made from a nanoflow are checked. The same action inside a microflow
                // passes this rule.
                if (obj is MicroflowCallAction microflowCall && microflowCall.GetDocument() is Nanoflow)
                {
                    CheckMicroflowSignature(microflowCall.MicroflowCall.Microflow, trace, microflowCall);
                }

                // Reached only when no rule above returned early.
                base.Process(obj, trace);
            }

            /// <summary>
            /// Treats a null microflow as a failed check without recording anything. This overload
            /// attaches errors to the object itself, and the next one attaches them to a named
            /// property of it.
            /// </summary>
            private bool CheckMicroflowSignature(IMicroflow? microflow, Trace trace, IDocumentObject location)
            {
                return microflow is not null && CheckMicroflowSignature(
                    microflow,
                    trace,
                    problem => problem.At(location)
                );
            }

            private bool CheckMicroflowSignature(IMicroflow? microflow, Trace trace, IDocumentObject location, string propertyName)
            {
                return microflow is not null && CheckMicroflowSignature(
                    microflow,
                    trace,
                    problem => problem.AtProperty(location, propertyName)
                );
            }

            private bool CheckMicroflowSignature(IMicroflow microflow, Trace trace, Action<IProblem> errorLocator)
            {
                // Both checks run before the results are combined, so parameter errors and return
                // type errors are all recorded even when the first check fails.
                bool allParametersAreFine = CheckMicroflowCallParameters(microflow, trace, errorLocator);
                bool returnTypeIsFine = CheckMicroflowCallReturnType(microflow, trace, errorLocator);
                return allParametersAreFine && returnTypeIsFine;
            }

            private bool CheckMicroflowCallReturnType(IMicroflow microflow, Trace trace, Action<IProblem> errorLocator)
            {
                var returnType = microflow.ReturnType;
                var entity = returnType.EntityId.Resolve(microflow);
                // Non-entity return types and unresolved entities pass.
                if (entity == null || !returnType.IsObjectOrList)
                {
                    return true;
                }

                if (entity.Persistable)
                {
                    // The persistable branch fails whatever the sync mode. The error itself is
                    // recorded only when the entity counts as offline, meaning it has no Online
                    // config.
                    if (HasOfflineSyncMode(entity.Identifier))
                    {
                        errorLocator(RecordError(trace,
                            ProblemDescriptions.CE4995__PERSISTABLE_ENTITIES_NOT_ALLOWED_RETURN_VALUES_WHEN_CALLING_MICROFLOW_FROM_NANOFLOW_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE));
                    }

                    return false;
                }

                // Searches outward through the associations of a non-persistable return entity for
                // persistable ones. For example, MyModule.Wrapper linked by Wrapper_Order to
                // MyModule.Order gives the path "MyModule.Wrapper/Wrapper_Order/MyModule.Order" if
                // Order is offline. ToList lets the later Any() reuse the result without searching
                // again.
                var forbiddenNavigationPaths = GetAccessiblePersistableEntities(entity)
                    .Where(path => path.LastStep<IEntity>()?.Identifier is { } persistableEntityId && HasOfflineSyncMode(persistableEntityId)).ToList();

                forbiddenNavigationPaths.ForEach(path =>
                    errorLocator(RecordError(trace, ProblemDescriptions.CE6899__REACHABLE_PERSISTABLE_ENTITIES_FROM_NONPERSISTABLE_ARE_NOT_ALLOWED_AS_RETURN_TYPE_IN_MICROFLOW_FROM_NANOFLOW_CALLS(
                        entity.FullName, GetEntityPathFromSteps(path)))));

                // Returns true only when no forbidden paths exist, in line with the persistable
                // branch above, which returns false. CheckMicroflowSignature combines this value
                // with the parameter check, so callers see true only when both checks return true.
                return !forbiddenNavigationPaths.Any();
            }

            private bool CheckMicroflowCallParameters(IMicroflow microflow, Trace trace, Action<IProblem> errorLocator)
            {
                // Captured by the ForEach lambda and cleared by any recorded error, so every
                // object or list parameter is checked and reported, not just the first bad one.
                var isFine = true;
                microflow
                    .GetParameters()
                    .Where(param => param.Type.IsObjectOrList)
                    .ForEach(param =>
                    {
                        var entity = param.Type.EntityId.Resolve(microflow);

                        if (entity == null)
                        {
                            return;
                        }

                        // A persistable parameter fails only when its entity counts as offline. An
                        // online persistable parameter passes, and its associations are not
                        // searched.
                        if (entity.Persistable)
                        {
                            if (HasOfflineSyncMode(entity.Identifier))
                            {
                                isFine = false;
                                errorLocator(RecordError(trace,
                                    ProblemDescriptions.CE6897__PERSISTABLE_ENTITIES_AS_PARAMETERS_ARE_NOT_ALLOWED_IN_MICROFLOW_FROM_NANOFLOW_CALLS(param.Name)));
                            }

                            return;
                        }

                        // A lazy query that is enumerated once by the ForEach below. One error is
                        // recorded per reachable offline persistable entity.
                        var forbiddenNavigationPaths = GetAccessiblePersistableEntities(entity)
                            .Where(path => path.LastStep<IEntity>()?.Identifier is { } persistableEntityId && HasOfflineSyncMode(persistableEntityId));

                        forbiddenNavigationPaths.ForEach(path =>
                        {
                            isFine = false;
                            errorLocator(RecordError(trace, ProblemDescriptions.CE6898__REACHABLE_PERSISTABLE_ENTITIES_FROM_NONPERSISTABLE_PARAMETERS_ARE_NOT_ALLOWED_IN_MICROFLOW_FROM_NANOFLOW_CALLS(
                                param.Name, GetEntityPathFromSteps(path))));
                        });
                    });

                return isFine;
            }

            private void CheckDeleteAction(DeleteAction deleteAction, Trace trace)
            {
                // Finds the deleted variable by name in the enclosing microflow. An unknown name
                // or an unresolved entity type ends the check without an error.
                var deleteVariable = deleteAction.GetMicroflow().FindVariable(deleteAction.DeleteVariableName);
                var entity = deleteVariable?.DataType.EntityId.Resolve(deleteAction);
                if (entity == null)
                {
                    return;
                }

                if (entity.Persistable)
                {
                    CheckDeletedEntityAssociations(deleteAction, entity, trace);
                    return;
                }

                RecordError(trace, ProblemDescriptions.CE6900__NONPERSISTABLE_ENTITIES_ARE_NOT_ALLOWED_AS_VARIABLES_IN_OFFLINE_DELETE_ACTION(deleteAction.DeleteVariableName)).At(deleteAction);
            }

            private void CheckDeleteClientAction(DeleteClientAction deleteClientAction, Trace trace)
            {
                // The entity comes from the widget that encloses the action, such as a data view.
                // When none is found, no error is recorded.
                var entity = deleteClientAction.Container.FindEnclosingEntity();
                if (entity == null)
                {
                    return;
                }

                if (entity.Persistable)
                {
                    CheckDeletedEntityAssociations(deleteClientAction, entity, trace);

                    return;
                }

                RecordError(trace, ProblemDescriptions.CE6903__NONPERSISTABLE_ENTITIES_ARE_NOT_ALLOWED_IN_OFFLINE_DELETE_CLIENT_ACTION(entity.FullName)).At(deleteClientAction);
            }

            private void CheckDeletedEntityAssociations(IDocumentObject target, IEntity entity, Trace trace)
            {
                // An empty result means every association keeps references on delete, so deletion
                // is allowed.
                IList<IAssociation> associationWithNonDefaultDeletingBehavior = CollectAssociationsWithNonDefaultDeleteBehavior(entity);
                if (!associationWithNonDefaultDeletingBehavior.Any())
                {
                    return;
                }

                var associations = StringUtil.CommasAnd(associationWithNonDefaultDeletingBehavior.Select(assoc => assoc.Name), " and ");
                var count = associationWithNonDefaultDeletingBehavior.Count;
                // Builds the singular or plural phrase. With one association A_B the result is
                // "association 'A_B' that has a non-default association delete behavior"; with
                // more, it uses "associations", "have", drops "a " and ends in "behaviors".
                var association = $"association{(count > 1 ? "s" : "")} '{associations}' " +
                                  $"that {(count > 1 ? "have" : "has")} {(count > 1 ? "" : "a ")}non-default association delete behavior{(count > 1 ? "s" : "")}";
                RecordError(trace, ProblemDescriptions.CE6904__DELETING_PERSISTABLE_ENTITIES_WITH_ASSOCIATIONS_OF_NON_DEFAULT_DELETE_BEHAVIOR_IS_NOT_ALLOWED_IN_OFFLINE_PROFILES(
                    entity.FullName, association)).At(target);
            }

            private static IList<IAssociation> CollectAssociationsWithNonDefaultDeleteBehavior(IEntity entity)
            {
                // On each association the entity owns, the parent delete behavior is read; on the
                // others, the child behavior is read. Anything other than
                // DeleteMeButKeepReferences counts as non-default.
                return entity.GetAssociations(true, AssociationDirection.Both, AllowedAssociationType.All, false).Where(assoc =>
                    entity.IsOwnerOf(assoc, true) ? assoc.DeleteBehavior.ParentDeleteBehavior != DeletingBehavior.DeleteMeButKeepReferences : assoc.DeleteBehavior.ChildDeleteBehavior != DeletingBehavior.DeleteMeButKeepReferences).ToList();
            }

            private static string GetEntityPathFromSteps(Trace trace)
            {
                // Turns a trace from GetAccessibleEntities into text. Associations contribute
                // their Name, other steps are cast to IEntity and give FullName, a null name
                // becomes empty, and the parts are joined with "/".
                return trace.Steps.OfType<IDocumentedObject>().Select(item => (item is IAssociation association ? association.Name : ((IEntity)item).FullName) ?? "").Separated("/");
            }

            /// <summary>
            /// Marks error as a format string whose placeholders are filled from args by
            /// LegacyAddError. Used for XPath error texts that arrive as plain strings.
            /// </summary>
            [StringFormatMethod("error")]
            private IProblem RecordError(Trace trace, string error, params object[] args)
            {
                return AddLocationDetails(trace, problems.LegacyAddError(error, args));
            }

            private IProblem RecordError(Trace trace, ProblemDescription problem)
            {
                return AddLocationDetails(trace, problems.AddError(problem));
            }

            private static IProblem AddLocationDetails(Trace trace, IProblem problem)
            {
                // Every page error gets this detail. The document objects in the trace are
                // described by type and name and joined with " > ", from the entry point down to
                // the object that failed.
                return problem.Details(Localizations.I18n("Path to page: {0}", trace.Steps.OfType<IDocumentObject>().Select(s => Description.TypeAndName(s.GetSelectableElement(), false, true)).Separated(" > ")));
            }

            private bool CheckWidgetValue(WidgetValue widgetValue, Trace trace)
            {
                if (widgetValue.MicroflowId != null)
                {
                    IMicroflow microflow = widgetValue.MicroflowId.Resolve(widgetValue);
                    // Stops at this value when the signature check returns false. When it returns
                    // true, the XPath and data source checks still run.
                    if (!CheckMicroflowSignature(microflow, trace, widgetValue, widgetValue.GetFullCaption()))
                    {
                        return false;
                    }
                }

                // Any entity constraint on a custom widget value is rejected outright, whatever
                // the constraint says, and processing stops.
                if (widgetValue.XPathConstraint != null)
                {
                    RecordError(trace, ProblemDescriptions.CE0663__ENTITY_CONSTRAINTS_CUSTOM_WIDGETS_CANNOT_USED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE).AtProperty(widgetValue, widgetValue.GetFullCaption());
                    return false;
                }

                // A value without a data source passes. Otherwise any data source error is
                // attached to the value's caption property.
                return widgetValue.DataSource == null || CheckDataSource(widgetValue.DataSource, trace, widgetValue.GetFullCaption());
            }

            private bool CheckListView(ListView listView, Trace trace)
            {
                // The template error does not stop processing; the result depends only on the data
                // source check.
                if (listView.Templates.Any())
                {
                    RecordError(trace, ProblemDescriptions.CE0984__LIST_VIEWS_WITH_TEMPLATES_NOT_SUPPORTED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE).At(listView);
                }
                return CheckDataSource(listView.DataSource, trace);
            }

            private bool CheckReferenceSelector(SelectorDatabaseSource selectorXPathSource, Trace trace)
            {
                // The constrained-by error does not stop processing. The XPath check below
                // attaches its errors to the selector's container.
                if (selectorXPathSource.ConstrainedBy.Any())
                {
                    RecordError(trace, ProblemDescriptions.CE9127__CONSTRAINED_CANNOT_USED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE).At(selectorXPathSource);
                }
                return CheckXPathConstraint(selectorXPathSource.XPathConstraint, trace, selectorXPathSource.EntityId, selectorXPathSource.Container);
            }

            private bool CheckXPathConstraint([CanBeNull] XPathConstraint? xPathConstraint, Trace trace, EntityIdentifier entityId, IDocumentObject obj, string propertyName = "")
            {
                if (xPathConstraint == null)
                {
                    return true; // Skip if none
                }

                // Skip if errors are already reported at this object
                if (problems.HasErrors && problems.GetAllProblems().Any(problem => problem.Severity == ProblemSeverity.Error && problem.Locations.Any(location =>
                    {
                        if (location is not DocumentLocation documentLocation)
                        {
                            return false;
                        }

                        return documentLocation.Object.Equals(obj);
                    })))
                {
                    return true;
                }

                // The constraint is checked with its own context switched to offline handling.
                // ObjectUtil.ThrowIfNull means a constraint with no context throws instead of
                // passing.
                ErrorCollection errors = xPathConstraint.CheckForErrors(ObjectUtil.ThrowIfNull(xPathConstraint.Context).WithHandlingType(XPathHandlingType.Offline));
                // Every error found is recorded at the property before the early return below, so
                // syntax errors are reported together and the sync-mode check is skipped.
                errors.Errors.ForEach(error => RecordError(trace, error.Text).AtProperty(obj, propertyName));
                if (errors.HasErrors)
                {
                    return true; // Skip further check
                }

                // Used once for offline and once for online. If the queried entity has the given
                // mode, the helper reports each entity in the constraint without that mode and
                // each Default-owned association whose parent entity lacks it. It returns true
                // when it reported anything.
                bool HasSyncModeHelper(Func<EntityIdentifier, bool> hasSyncMode)
                {
                    if (hasSyncMode(entityId))
                    {
                        void RaiseForbiddenXPathReference(EntityIdentifier otherSideEntity)
                        {
                            // For example, an offline Order queried with a constraint that names
                            // online Customer records CE2994 with Customer, Online, Order and
                            // Order's mode. An entity with no config is described as "Unknown".
                            RecordError(trace, ProblemDescriptions.CE2994__CANNOT_REFER_ENTITY_IN_XPATH_CONSTRAINT_WITH_CONFLICTING_SYNC_MODE(otherSideEntity.FullName, DescribeSyncMode(otherSideEntity), entityId.FullName, DescribeSyncMode(entityId))).AtProperty(obj, propertyName);
                        }

                        void RaiseForbiddenAssociationReference(AssociationIdentifier otherSideAssociation)
                        {
                            RecordError(trace, ProblemDescriptions.CE2995__CANNOT_REFER_ASSOCIATION_IN_XPATH_CONSTRAINT_OWNED_BY_ENTITY_WITH_CONFLICTING_SYNC_MODE(otherSideAssociation.FullName, AssociationOwnerEntity(otherSideAssociation).FullName, DescribeSyncMode(AssociationOwnerEntity(otherSideAssociation)), entityId.FullName, DescribeSyncMode(entityId))).AtProperty(obj, propertyName);
                        }

                        var foundIdentifiers = new List<Identifier>();
                        xPathConstraint.CollectIdentifiers(foundIdentifiers);

                        var foundEntityIdentifiers = foundIdentifiers.Select(i => i as EntityIdentifier).WhereNotNull()
                            .Where(ei => !hasSyncMode(ei)).ToList();
                        foundEntityIdentifiers.ForEach(RaiseForbiddenXPathReference);

                        var foundAssociationIdentifiers = foundIdentifiers.Select(i => i as AssociationIdentifier).WhereNotNull()
                            .Where(associationId =>
                            {
                                IAssociation? association = associationId.Resolve(obj);
                                if (association is null)
                                {
                                    return false;
                                }

                                // Associations with owner Both are never reported here. For
                                // Default ownership, the association's Parent is taken as the
                                // entity whose sync mode counts.
                                return association.Owner == AssociationOwner.Default && !hasSyncMode(association.Parent.Identifier);
                            }).ToList();
                        foundAssociationIdentifiers.ForEach(RaiseForbiddenAssociationReference);

                        return foundEntityIdentifiers.Any() || foundAssociationIdentifiers.Any();

                        EntityIdentifier AssociationOwnerEntity(AssociationIdentifier associationId)
                        {
                            var association = IdentifierUtil.Resolve<IAssociation>(associationId, obj);
                            return association.Parent.Identifier;
                        }
                    }

                    return false;
                }

                // HasOfflineSyncMode is the negation of HasOnlineSyncMode, so exactly one pass
                // gets past its hasSyncMode(entityId) test. The other returns false at once. ||
                // runs the online pass only when the offline pass reported nothing.
                return HasSyncModeHelper(HasOfflineSyncMode) || HasSyncModeHelper(HasOnlineSyncMode);
            }

            private bool CheckDataSource(DataSource dataSource, Trace trace, string propertyName = "")
            {
                var obj = dataSource.Container;

                // A path source without a path stops processing without recording an error.
                if (dataSource is EntityPathSource { EntityPath: null })
                {
                    return false;
                }

                if (dataSource is ListViewXPathSource listViewXPathSource)
                {
                    // The result is ignored here. The search checks below run whatever it returns,
                    // and both can record errors for the same list view.
                    CheckSpecializationsWithDifferentSyncMode(listViewXPathSource.EntityId, trace);

                    void CheckSearch(ListViewSearch search)
                    {
                        if (search.SearchPaths.Any(path => path.HasSteps))
                        {
                            RecordError(trace, ProblemDescriptions.CE4614__LIST_VIEWS_WITH_SEARCH_FIELD_CONTAINING_STEPS_NOT_SUPPORTED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE).At(obj);
                        }
                        if (search.SearchPaths.Any(path =>
                        {
                            // Search paths whose attribute does not resolve are ignored by the
                            // numeric test.
                            IAttr? attr = path.AttributeId.Resolve(obj);
                            if(attr is null)
                            {
                                return false;
                            }
                            return attr.Type.GetDataType().IsNumeric;
                        }))
                        {
                            RecordError(trace, ProblemDescriptions.CE6154__LIST_VIEWS_WITH_SEARCH_FIELD_CONTAINING_NUMERIC_ATTRIBUTES_NOT_SUPPORTED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE).At(obj);
                        }
                    }

                    CheckSearch(listViewXPathSource.Search);
                }

                // Nanoflow sources return before the grid search check and before the switch, so
                // none of those rules apply to them.
                if (dataSource is NanoflowSource)
                {
                    return true;
                }

                // Any search bar type other than None is rejected. The error does not stop
                // processing.
                if (dataSource is IHaveGridSearch { Search.Type: not SearchBarTypeEnum.None })
                {
                    RecordError(trace, ProblemDescriptions.CE3852__GRIDS_WITH_SEARCH_NOT_SUPPORTED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE).At(obj);
                }

                switch (dataSource)
                {
                    case GridXPathSource gridXPathSource:
                        {
                            // base.Process runs on the container here, before the sync-mode
                            // checks. Because of &&, the XPath check runs only when the
                            // specialization check returns true.
                            base.Process(obj, trace);

                            return CheckSpecializationsWithDifferentSyncMode(dataSource.EntityId, trace) && CheckXPathConstraint(gridXPathSource.XPathConstraint, trace, dataSource.EntityId, obj);
                        }
                    case XPathSourceBase xPathSource:
                        {
                            base.Process(obj, trace);

                            return CheckSpecializationsWithDifferentSyncMode(dataSource.EntityId, trace) && CheckXPathConstraint(xPathSource.XPathConstraint, trace, dataSource.EntityId, obj);
                        }
                    // Signature errors are attached to the container. A microflow that does not
                    // resolve gives false without an error.
                    case MicroflowSource { MicroflowSettings.MicroflowId: var microflowId }:
                        return CheckMicroflowSignature(microflowId.Resolve(obj), trace, obj);
                    // The when clause lets an association source inside a data view fall through
                    // to return true. In any other container it is rejected at the named property.
                    case AssociationSource when obj is not DataView:
                        RecordError(trace, ProblemDescriptions.CE7079__DATA_SOURCE_CANNOT_USED_PAGES_THAT_ACCESSIBLE_THROUGH_OFFLINEBASED_NAVIGATION_PROFILE(Description.Type(dataSource))).AtProperty(obj, propertyName);
                        return false;
                }

                return true;
            }

            /// <summary>
            /// Breadth-first search over associations starting at entity. An entity that matches
            /// the predicate ends a path and is not expanded; a non-matching one is queued unless
            /// already visited. Each trace alternates entities and associations, starting with
            /// entity itself.
            /// </summary>
            private static IEnumerable<Trace> GetAccessibleEntities(IEntity entity, Func<IEntity, bool> predicate, AssociationDirection direction = AssociationDirection.Both)
            {
                var visitedEntities = new HashSet<IEntity>();
                var queue = new Queue<(IEntity ent, Trace trace)>();
                queue.Enqueue((entity, new Trace().With(entity)));
                var tracesFulfillPredicate = new List<Trace>();
                while (queue.Any())
                {
                    (IEntity currentEntity, Trace trace) = queue.Dequeue();
                    // Marked when dequeued, so the starting entity is never queued again through
                    // an association that leads back to it.
                    visitedEntities.Add(currentEntity);
                    currentEntity
                        .GetAssociations(true, direction, AllowedAssociationType.All, true)
                        .ForEach(assoc =>
                        {
                            IEntity? otherSide = assoc.OtherSide(currentEntity);
                            if (otherSide == null)
                            {
                                return;
                            }
                            Trace newTraceItem = trace.With(assoc).With(otherSide);
                            if (predicate(otherSide))
                            {
                                // Keeps only the first trace found for each matching entity.
                                // Because the search goes breadth-first, that trace has the fewest
                                // association hops.
                                if (!tracesFulfillPredicate.Any(t => t.LastStep<IEntity>().Identifier.Equals(otherSide.Identifier)))
                                {
                                    tracesFulfillPredicate.Add(newTraceItem);
                                }
                            }
                            else
                            {
                                if (!visitedEntities.Contains(otherSide))
                                {
                                    queue.Enqueue((otherSide, newTraceItem));
                                }
                            }
                        });
                }
                return tracesFulfillPredicate;
            }

            private static IEnumerable<Trace> GetAccessiblePersistableEntities([CanBeNull] IEntity entity)
            {
                if (entity != null)
                {
                    return GetAccessibleEntities(entity, e => e.Persistable);
                }
                else
                {
                    // A null entity gives an empty sequence, so callers find no forbidden paths.
                    IEnumerable<Trace> result = Array.Empty<Trace>();
                    return result;
                }
            }

            private bool CheckSpecializationsWithDifferentSyncMode(EntityIdentifier entityIdentifier, Trace trace)
            {
                OfflineEntityConfig? FindOfflineEntityConfig(EntityIdentifier entityId)
                {
                    return profile.OfflineEntityConfigs.FirstOrDefault(oec => oec.EntityId == entityId);
                }

                // An entity with no config in this profile passes at once.
                OfflineEntityConfig? originalEntityConfig = FindOfflineEntityConfig(entityIdentifier);
                if (originalEntityConfig == null)
                {
                    return true; // Skip further check
                }

                bool isOnline = originalEntityConfig.SyncMode == OfflineEntitySyncMode.Online;

                // Resolved through the profile. If it fails to resolve, the null-conditional chain
                // below yields null, which is replaced by an empty list.
                var entity = IdentifierUtil.Resolve<IEntity>(entityIdentifier, profile);

                OfflineEntityConfig? FindOfflineEntityConfigOrDefault(IEntity e) => FindOfflineEntityConfig(e.Identifier);
                bool ofDifferentSyncMode(OfflineEntityConfig? ec)
                {
                    // Only configured entities reach here, after WhereNotNull. For an Online root,
                    // any other mode differs; for an offline root, only Online differs. The root
                    // matches its own mode, so it is never listed.
                    return isOnline ? ec?.SyncMode != OfflineEntitySyncMode.Online : ec?.SyncMode == OfflineEntitySyncMode.Online;
                }

                var forbiddenSpecializationEntities = entity?.SpecializationsIncludingSelf().Select(FindOfflineEntityConfigOrDefault).WhereNotNull().Where(ofDifferentSyncMode).ToList();
                if (forbiddenSpecializationEntities == null)
                {
                    forbiddenSpecializationEntities = new List<OfflineEntityConfig>();
                }

                if (forbiddenSpecializationEntities.Any())
                {
                    var specializations = StringUtil.CommasAnd(forbiddenSpecializationEntities.Select(ecs => ecs.EntityId.FullName), " and ");
                    // For example, an Online Vehicle with an offline Car config gives CE2012
                    // naming Vehicle and Car. The error is recorded with the trace detail but no
                    // object location.
                    ProblemDescription error = isOnline ? ProblemDescriptions.CE2012__CANNOT_QUERY_ONLINE_GENERALIZATION_WITH_SPECIALIZATIONS_HAVING_OFFLINE_SYNC_MODE(entity.FullName, specializations) : ProblemDescriptions.CE2011__CANNOT_QUERY_OFFLINE_GENERALIZATION_WITH_SPECIALIZATIONS_HAVING_ONLINE_SYNC_MODE(entity.FullName, specializations);
                    RecordError(trace, error);
                    return false;
                }
                return true;
            }

            private bool HasOfflineSyncMode(EntityIdentifier entityId)
            {
                // An entity without a config counts as offline, because only an explicit Online
                // config makes HasOnlineSyncMode true.
                return !HasOnlineSyncMode(entityId);
            }

            private bool HasOnlineSyncMode(EntityIdentifier entityId)
            {
                return entityConfigMap.GetOrDefault(entityId) is { SyncMode: OfflineEntitySyncMode.Online };
            }

            private string DescribeSyncMode(EntityIdentifier entityId)
            {
                OfflineEntityConfig? entityConfig = entityConfigMap.GetOrDefault(entityId);

                // Gives the caption of the configured mode, or "Unknown" when the entity has no
                // config.
                return entityConfig?.SyncMode.GetCaption() ?? "Unknown";
            }

            public void VerifySpecializationsOfOfflineGeneralizationsAreOfflineToo()
            {
                // Walks each config whose mode is not Online and requires every specialization to
                // have a config that is not Online either. The generalization itself is included
                // but passes, because its own config is the one being walked.
                profile.OfflineEntityConfigs.Where(c => c.SyncMode != OfflineEntitySyncMode.Online).ForEach(c =>
                {
                    var generalization = IdentifierUtil.Resolve<IEntity>(c.EntityId, profile);
                    generalization?.SpecializationsIncludingSelf().ForEach(specialization =>
                    {
                        OfflineEntityConfig? entityConfig = entityConfigMap.GetOrDefault(specialization.Identifier);
                        if (entityConfig == null || entityConfig.SyncMode == OfflineEntitySyncMode.Online)
                        {
                            // For example, an offline Vehicle with a Car that has no config
                            // records CE1686 for Car and Vehicle. The error goes directly to
                            // problems at the specialization, without a page path detail.
                            problems.AddError(ProblemDescriptions.CE1686__SPECIALIZATION_SHOULD_HAVE_OFFLINE_SYNCHRONIZATION_MODE_GENERALIZATION__OFFLINE_SYNCHRONIZATION_MODE(specialization.FullName, generalization.FullName)).At(specialization);
                        }
                    });
                });
            }
        }
    }
}
