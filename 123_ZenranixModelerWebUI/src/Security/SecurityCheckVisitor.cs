/*
 * Walks pages for one user role and uses AccessChecker to check that the role may access every
 * attribute, attribute path and entity path a page uses. Process gathers what to check from
 * conditional settings, attribute paths, entity path sources, widget values and file widgets, then
 * hands the object to the base visitor. Each Check overload calls AccessChecker and passes the
 * result to Record. Record adds an error only on failure and points it both at the widget property
 * and at the entity's access rules.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ColumnGrids;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.DeleteButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.EditButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SortBars;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ImageViewers;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ListViews;
using Zenranix.Modeler.WebUI.Forms.Widgets.FileManagers;
using Zenranix.Modeler.WebUI.Forms.Widgets.ImageUploaders;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.ReferenceSelectors;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.ReferenceSelectors;
using Zenranix.Modeler.WebUI.Navigation;
using Zenranix.Modeler.WebUI.Visitors;
using System.Linq;

namespace Zenranix.Modeler.WebUI.Security
{
    internal class SecurityCheckVisitor : UserScopedProjectVisitor
    {
        private readonly IUserRole userRole;
        private readonly IProblems problems;

        /// <summary>
        /// The base visitor receives only the role's identifier, while this class keeps the whole
        /// role to pass to AccessChecker.
        /// </summary>
        public SecurityCheckVisitor(IUserRole userRole, IProblems problems)
            : base(userRole.Identifier)
        {
            this.userRole = userRole;
            this.problems = problems;
        }

        protected override void Process(IDocumentObject obj, ObjectVisitor.Trace trace)
        {
            var conditional = obj as IConditionalSettings;
            if (conditional != null && conditional.AttributeId != null)
            {
                // A condition's attribute is checked against the entity found for the container's
                // condition, and the property name reads "Condition for " followed by the
                // condition type.
                Check(conditional.AttributeId, conditional.Container.FindConditionEntity(), conditional, trace, "Condition for " + conditional.ConditionType);
            }

            var hasAttributePath = obj as IHaveAttributePath;
            if (hasAttributePath != null && hasAttributePath.AttributePath != null)
            {
                Check(hasAttributePath.AttributePath,
                    hasAttributePath.GetSourceEntity(),
                    hasAttributePath,
                    hasAttributePath.AttributePathDescription,
                    trace);
            }

            // Entity path sources are checked from the enclosing entity of their container, while
            // widget values use their own source entity.
            if (obj is EntityPathSource && ((EntityPathSource)obj).EntityPath != null)
            {
                var source = ((EntityPathSource)obj);
                Check(source.EntityPath, source.Container.FindEnclosingEntity(), obj, trace, "Entity (path)");
            }

            if (obj is WidgetValue && ((WidgetValue)obj).EntityPath != null)
            {
                var value = ((WidgetValue)obj);
                Check(value.EntityPath, value.GetSourceEntity(), obj, trace, value.Container.Type.Caption);
            }

            // Image viewers need read access only, file managers need write access unless their
            // type is Download, and image uploaders always need write access.
            if (obj is DynamicImageViewer)
            {
                var imageViewer = ((DynamicImageViewer)obj);
                CheckFileDocument(imageViewer, imageViewer.DataSource.Entity, trace, false);
            }

            if (obj is FileManager)
            {
                var fileManager = ((FileManager)obj);
                CheckFileDocument(fileManager, fileManager.FindEnclosingEntity(), trace, fileManager.Type != FileManagerType.Download);
            }

            if (obj is ImageUploader)
            {
                var imageUploader = ((ImageUploader)obj);
                CheckFileDocument(imageUploader, imageUploader.FindEnclosingEntity(), trace, true);
            }

            // Every object reaches the base visitor here, whatever the checks above found; these
            // checks never stop processing.
            base.Process(obj, trace);
        }

        /// <summary>
        /// Checks four system file document attributes on the widget's entity with an empty
        /// property name. Only the Name check uses the write flag; the other three are checked with
        /// write left false.
        /// </summary>
        private void CheckFileDocument(IWidget fileWidget, IEntity entity, ObjectVisitor.Trace trace, bool write)
        {
            Check(SystemModule.FileDocumentNameId, entity, fileWidget, trace, "", write);
            Check(SystemModule.FileDocumentFileIDId, entity, fileWidget, trace, "");
            Check(SystemModule.FileDocumentDeleteAfterDownloadId, entity, fileWidget, trace, "");
            Check(SystemModule.FileDocumentHasContentsId, entity, fileWidget, trace, "");
        }

        /// <summary>
        /// The write flag defaults to false, so callers that omit it request only the access
        /// AccessChecker checks when write is false.
        /// </summary>
        private void Check(AttributeIdentifier attributeId, IEntity enclosingEntity, IDocumentObject origin, ObjectVisitor.Trace trace, string propertyName, bool write = false)
        {
            Record(AccessChecker.CheckAttribute(attributeId, enclosingEntity, userRole, write), enclosingEntity, origin, propertyName, trace);
        }

        /// <summary>
        /// This overload takes propertyName before trace, unlike the other two, so arguments must
        /// be passed in that order.
        /// </summary>
        private void Check(AttributePath attributePath, IEntity enclosingEntity, IDocumentObject origin, string propertyName, ObjectVisitor.Trace trace)
        {
            Record(AccessChecker.CheckAttributePath(attributePath, enclosingEntity, userRole), enclosingEntity, origin, propertyName, trace);
        }

        /// <summary>
        /// The default property name applies only when a caller omits it; Process always passes
        /// one.
        /// </summary>
        private void Check(EntityPath entityPath, IEntity enclosingEntity, IDocumentObject origin, ObjectVisitor.Trace trace, string propertyName = "Entity (path)")
        {
            Record(AccessChecker.CheckEntityPath(entityPath, enclosingEntity, userRole), enclosingEntity, origin, propertyName, trace);
        }

        /// <summary>
        /// A failed result becomes one error placed at the origin's property and at the enclosing
        /// entity's "AccessRules". It carries the same "Path to page" details that
        /// OfflinePageVisitor builds.
        /// </summary>
        private void Record(Result checkResult, IEntity enclosingEntity, IDocumentObject origin, string propertyName, ObjectVisitor.Trace trace)
        {
            if (checkResult.Failed)
            {
                problems.AddError(checkResult)
                    .At(origin, propertyName)
                    .At(enclosingEntity, "AccessRules")
                    .Details("Path to page: " + trace.Steps.OfType<IDocumentObject>().Select(s => Description.TypeAndName(s.GetFocusObject())).Separated(" > "));
            }
        }
    }
}
