/*
 * Walks a project as one user role sees it and adds an error wherever page content reads or writes
 * data, or calls a microflow or nanoflow, that the role's access rules do not allow. Process first
 * checks members referenced by conditional settings and attribute paths, then handles specific
 * object types such as URL segments, data sources, widget values and file widgets, and then hands
 * the object to the base visitor. Layout calls and placeholders redirect the walk, so layout
 * content and placeholder arguments are checked with the calling page on the trace. Each Check
 * overload asks AccessChecker for a Result and passes it to Record, which reports only failures.
 */
using System;
using System.Linq;
using System.Threading;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ImageViewers;
using Zenranix.Modeler.WebUI.Forms.Widgets.FileManagers;
using Zenranix.Modeler.WebUI.Forms.Widgets.FormCalls;
using Zenranix.Modeler.WebUI.Forms.Widgets.ImageUploaders;
using Zenranix.Modeler.WebUI.Pages;
using Zenranix.Modeler.WebUI.Visitors;
using Zenranix.ModelSDK.CustomWidgets;
using WidgetValueTypeEnum = Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets.Types.WidgetValueTypeEnum;
using DataSource = Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.DataSource;

namespace Zenranix.Modeler.WebUI.Export.Security;

public class SecurityCheckVisitor : UserScopedProjectVisitor
{
    private readonly IUserRole userRole;
    private readonly IProblems problems;
    private readonly CancellationToken cancellationToken;

    /// <summary>
    /// The base class gets only the role's identifier, which scopes the walk. The full role is kept
    /// here because every AccessChecker call needs it.
    /// </summary>
    public SecurityCheckVisitor(IUserRole userRole, IProblems problems, CancellationToken cancellationToken)
        : base(userRole.Identifier)
    {
        this.userRole = userRole;
        this.problems = problems;
        this.cancellationToken = cancellationToken;
    }

    protected override void Process(IDocumentObject obj, ObjectVisitor.Trace trace)
    {
        // Runs once per visited object, so cancelling stops the walk between objects by throwing
        // OperationCanceledException.
        cancellationToken.ThrowIfCancellationRequested();

        if (obj is IConditionalSettings conditionalSettings)
        {
            // With no computed expression, neither loop runs. The attribute check takes a lambda,
            // so its caption is built only when a problem is recorded. The association overload
            // below takes a ready string, built on every call.
            conditionalSettings.ComputedExpression?.FindReferencedAttributes().ForEach(ve =>
            {
                Check(ve.AttributeId, ve.Entity, conditionalSettings, trace, () => "Condition for " + conditionalSettings.ConditionType);
            });

            conditionalSettings.ComputedExpression?.FindReferencedAssociations().ForEach(ve =>
            {
                Check(ve.AssociationId, ve.Entity, conditionalSettings, trace, "Condition for " + conditionalSettings.ConditionType);
            });
        }

        if (obj is IHaveAttributePath attributePathContainer)
        {
            if (attributePathContainer.AttributePath != null)
            {
                // The path is resolved from the container's source entity, which also becomes the
                // entity whose access rules are blamed on failure.
                Check(attributePathContainer.AttributePath, attributePathContainer.GetSourceEntity(), attributePathContainer, trace,
                    () => attributePathContainer.AttributePathDescription);
            }
        }

        switch (obj)
        {
            case ParameterAttributeUrlSegment { AttributeId: not null } urlArgument:
                {
                    // The problem is reported against the nearest enclosing Page on the trace, not
                    // the segment itself. The segment's entity comes from the attribute
                    // identifier's parent.
                    Page page = trace.LastStep<Page>();
                    var entity = urlArgument.AttributeId.ParentId.Resolve(urlArgument);
                    Check(urlArgument.AttributeId, entity, page, trace, () => urlArgument.AttributeId.Name);
                }
                break;

            case LayoutCall layoutCall:
                // Visits the layout with this call added to the trace, so placeholders inside it
                // can find this call's arguments. Returning here skips base.Process for the layout
                // call object.
                VisitNode(layoutCall.Layout, trace.With(layoutCall));
                return;

            case Placeholder placeholder:
                // Collects arguments from every layout call on the trace. When several calls
                // supply the same parameter, the last match in trace order is used.
                var argument = trace.Steps.OfType<LayoutCall>().SelectMany(lc => lc.Arguments)
                           .LastOrDefault(arg => arg.ParameterId == placeholder.LayoutParameterIdentifier);

                // A placeholder with no matching argument checks nothing extra, but it still
                // reaches base.Process.
                if (argument != null)
                {
                    VisitNode(argument, trace);
                }
                break;

            case EntityPathSource { EntityPath: not null } entityPathSource:
                Check(entityPathSource.EntityPath, entityPathSource.GetSourceEntity(), entityPathSource, trace, "Entity (path)");
                break;

            case MicroflowSource microflowSource:
                // Two separate checks: execute rights on the microflow, then entity access for the
                // object type it returns, blamed on the container's enclosing entity.
                Check(microflowSource.MicroflowSettings.MicroflowId.Resolve(microflowSource), microflowSource, "Data source", trace);
                Check(microflowSource.Entity, microflowSource.Container.FindEnclosingEntity(), microflowSource, "Entity (microflow)", trace);
                break;

            case NanoflowSource nanoflowSource:
                Check(nanoflowSource.NanoflowId.Resolve(nanoflowSource), nanoflowSource, "Data source", trace);
                Check(nanoflowSource.Entity, nanoflowSource.Container.FindEnclosingEntity(), nanoflowSource, "Entity (nanoflow)", trace);
                break;

            case WidgetValue { EntityPath: not null } widgetValue:

                Check(widgetValue.EntityPath, widgetValue.GetSourceEntity(), widgetValue, trace, () => widgetValue.GetFullCaption().LocalizedValue);

                // Image and file values also need the file-document members of the entity at the
                // end of the path. Write is false, so only read access is required.
                if (widgetValue.Type.Type is WidgetValueTypeEnum.Image or WidgetValueTypeEnum.File)
                {
                    CheckFileDocument(widgetValue.GetContainingWidget(),
                        widgetValue.EntityPath.EndPointId.Resolve(widgetValue), trace, false, () => widgetValue.GetFullCaption().LocalizedValue);
                }

                break;

            case DynamicImageViewer viewer:
                // An image viewer only displays content, so only read access to its data source
                // entity is checked.
                CheckFileDocument(viewer, viewer.DataSource.Entity, trace, false);
                break;

            case FileManager fileManager:
                // Every file manager type except pure download needs write access; the download-only
                // type is checked for read.
                CheckFileDocument(fileManager, fileManager.FindEnclosingEntity(), trace, fileManager.Type != FileManagerType.Download);
                break;

            case ImageUploader imageUploader:
                // An uploader stores new content, so write access is always required.
                CheckFileDocument(imageUploader, imageUploader.FindEnclosingEntity(), trace, true);
                break;
        }

        base.Process(obj, trace);
    }

    /// <summary>
    /// For remote file entities only one attribute is checked, with the given write flag. Otherwise
    /// name and contents use the write flag, while the file ID, delete-after-download and
    /// has-contents members are checked for read only.
    /// </summary>
    private void CheckFileDocument(IWidget fileWidget, IEntity entity, ObjectVisitor.Trace trace, bool write, Func<string> getPropertyName = null)
    {
        if (entity.IsRemoteFileEntity)
        {
            // First throws if a remote file entity has no binary attribute, and it picks the first
            // one when there are several.
            IAttr apiAttribute = entity.Attributes.First(attr => attr.Type is BinaryAttributeType);
            Check(apiAttribute.Identifier, entity, fileWidget, trace, getPropertyName, write);
        }
        else
        {
            Check(SystemModule.FileDocumentNameId, entity, fileWidget, trace, getPropertyName, write);
            Check(SystemModule.FileDocumentContentsId, entity, fileWidget, trace, getPropertyName, write);
            Check(SystemModule.FileDocumentFileIDId, entity, fileWidget, trace, getPropertyName);
            Check(SystemModule.FileDocumentDeleteAfterDownloadId, entity, fileWidget, trace, getPropertyName);
            Check(SystemModule.FileDocumentHasContentsId, entity, fileWidget, trace, getPropertyName);
        }
    }

    /// <summary>
    /// The only attribute overload with a write flag. File checks use it with write true; other
    /// callers get the read-only default.
    /// </summary>
    private void Check(AttributeIdentifier attributeId, IEntity enclosingEntity, IDocumentObject origin, ObjectVisitor.Trace trace, Func<string> getPropertyName, bool write = false)
    {
        Result result = AccessChecker.CheckAttribute(attributeId, enclosingEntity, userRole, write);
        Record(result, enclosingEntity, origin, getPropertyName, trace);
    }

    private void Check(AssociationIdentifier associationId, IEntity enclosingEntity, IDocumentObject origin, ObjectVisitor.Trace trace, string propertyName, bool write = false)
    {
        Result result = AccessChecker.CheckAssociation(associationId, enclosingEntity, userRole, write);
        Record(result, enclosingEntity, origin, propertyName, trace);
    }

    private void Check(AttributePath attributePath, IEntity enclosingEntity, IDocumentObject origin, ObjectVisitor.Trace trace, Func<string> getPropertyName)
    {
        Result result = AccessChecker.CheckAttributePath(attributePath, enclosingEntity, userRole);
        Record(result, enclosingEntity, origin, getPropertyName, trace);
    }

    /// <summary>
    /// Lets callers pass a fixed caption while sharing the lazy-caption overload below. It defaults
    /// to "Entity (path)".
    /// </summary>
    private void Check(EntityPath entityPath, IEntity enclosingEntity, IDocumentObject origin, ObjectVisitor.Trace trace, string propertyName = "Entity (path)")
    {
        Check(entityPath, enclosingEntity, origin, trace, () => propertyName);
    }

    private void Check(EntityPath entityPath, IEntity enclosingEntity, IDocumentObject origin, ObjectVisitor.Trace trace, Func<string> getPropertyName)
    {
        Result result = AccessChecker.CheckEntityPath(entityPath, enclosingEntity, userRole);
        Record(result, enclosingEntity, origin, getPropertyName, trace);
    }

    private void Check(IEntity entity, IEntity enclosingEntity, IDocumentObject origin, string propertyName, ObjectVisitor.Trace trace)
    {
        Result result = AccessChecker.CheckEntity(entity, userRole);
        Record(result, enclosingEntity, origin, propertyName, trace);
    }

    private void Check(IMicroflow microflow, IDocumentObject origin, string propertyName, ObjectVisitor.Trace trace)
    {
        // Microflow and nanoflow checks have no enclosing entity, so Record receives null for it.
        Result result = AccessChecker.CheckMicroflow(microflow, userRole);
        Record(result, null, origin, propertyName, trace);
    }

    private void Check(Nanoflow nanoflow, IDocumentObject origin, string propertyName, ObjectVisitor.Trace trace)
    {
        Result result = AccessChecker.CheckNanoflow(nanoflow, userRole);
        Record(result, null, origin, propertyName, trace);
    }

    /// <summary>
    /// Wraps a fixed string in a lambda, so both paths share one reporting routine.
    /// </summary>
    private void Record(Result checkResult, IEntity enclosingEntity, IDocumentObject origin, string propertyName, ObjectVisitor.Trace trace)
    {
        Record(checkResult, enclosingEntity, origin, () => propertyName, trace);
    }

    private void Record(Result checkResult, IEntity enclosingEntity, IDocumentObject origin, Func<string> getPropertyName, ObjectVisitor.Trace trace)
    {
        // Passing results record nothing, and caption lambdas are never invoked.
        if (checkResult.Failed)
        {
            IProblem problem = problems.AddError(ProblemDescriptions.CE2729__SECURITY_CHECK_FAILED(checkResult.ErrorMessage));
            // Only trace entries whose object is an IDocumentObject become problem locations.
            // Other entries are skipped.
            foreach (var obj in trace.ImportantLocations)
            {
                IDocumentObject o = obj.Obj as IDocumentObject;
                if (o != null)
                {
                    problem.At(o, obj.Location);
                }
            }

            problem
                .At(origin, getPropertyName?.Invoke() ?? "")
                .At(enclosingEntity, "AccessRules")
                .Details(Localizations.I18n("Path to problem: {0}", trace.Steps.OfType<IDocumentObject>()
                    .Select(s => Description.TypeAndName(s.GetSelectableElement()))
                .Separated(" > ")));
        }
    }
}
