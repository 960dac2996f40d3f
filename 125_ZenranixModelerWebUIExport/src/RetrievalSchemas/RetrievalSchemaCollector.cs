/*
 * Works out which member paths a data source must fetch by walking the widgets that consume it and
 * recording every entity, attribute and association path they read. CollectSchema starts a trace
 * with a root SourceWidgetInfo and runs the nested visitor over the consuming widgets. It then
 * returns entity paths when whole objects are needed, or attribute paths plus generated ID paths
 * when a partial fetch is enough. The visitor threads a trace of SourceWidgetInfo entries so that
 * each page variable reference resolves to the entry that provides it. Only entries marked
 * ShouldCollect add paths. Selectable-object data sources reached from entity values are walked by
 * a fresh visitor, and its results are merged back in.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.ModelSDK.CustomWidgets;
using WidgetValueTypeEnum = Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets.Types.WidgetValueTypeEnum;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.TypeWalks;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Common.Expressions;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.WebUI.Forms.Documents.Snippets;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
using Zenranix.Modeler.WebUI.Forms.NanoflowSettings;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets.Types;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.XPath;
using Zenranix.Modeler.WebUI.Forms.Widgets.FileManagers;
using Zenranix.Modeler.WebUI.Forms.Widgets.ImageUploaders;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.Variables;
using Zenranix.Modeler.WebUI.Forms.Widgets.Texts;
using Zenranix.Modeler.WebUI.Pages;
using Zenranix.Modeler.WebUI.RetrievalSchemas;
using Zenranix.Modeler.WebUI.Util;
using Zenranix.Modeler.WebUI.Visitors;
using Zenranix.Modeler.XPathConstraints;
using static System.Array;
using AssociationStep = Zenranix.Modeler.Microflows.Expressions.AssociationStep;
using AttributeStep = Zenranix.Modeler.Microflows.Expressions.AttributeStep;
using VariableExpr = Zenranix.Modeler.Microflows.Expressions.VariableExpr;
using XPathAssociationStep = Zenranix.Modeler.XPathConstraints.AssociationStep;
using XPathAttributeStep = Zenranix.Modeler.XPathConstraints.AttributeStep;
using XPathVariableExpr = Zenranix.Modeler.XPathConstraints.VariableExpr;

namespace Zenranix.Modeler.WebUI.Export.RetrievalSchemas;

/// <summary>
/// Holds no state besides the lazily built type walk; each collection creates its own visitor.
/// </summary>
[Service]
public class RetrievalSchemaCollector : IRetrievalSchemaCollector
{
  /// <summary>
  /// The walk only descends into types assignable to Widget; it is built on first use and reused by
  /// every later call.
  /// </summary>
  private readonly Lazy<TypeWalk> typeWalk = new( () => new TypeWalk( typeof (Widget).IsAssignableFrom ) );

  /// <summary>
  /// Reads root.DataSource.ForceFullObjects before the null-tolerant overload runs, so a root
  /// without a data source fails here rather than returning empty sequences.
  /// </summary>
  public (IEnumerable<string> Associations, IEnumerable<string> Attributes) CollectSchema( IDataSourceContainer root )
  {
    return this.CollectSchema( root, root.DataSource, root.DataSource.ForceFullObjects );
  }

  /// <summary>
  /// In the visitor branches the result holds only entity paths when whole objects are fetched, or
  /// only attribute paths when partial; a root that provides its own schema may return both.
  /// </summary>
  private (IEnumerable<string> EntityPaths, IEnumerable<string> AttributePaths) CollectSchema( IDataSourceContainer root, DataSource? dataSource, bool forceFullObjects = false )
  {
    // A missing data source or one without an entity yields two empty sequences, which
    // RetrievesPartialObjects reads as no partial retrieval.
    if ( dataSource?.Entity is not { } entity )
      return ( Empty<string>(), Empty<string>() );

    // Containers that report their own paths bypass the visitor; FinalizeSchema then decides from
    // persistability alone, with no association pairs.
    if ( root is IProvidesOwnSchema providesOwnSchema )
    {
      (IEnumerable<EntityPath> entityPaths1, IEnumerable<AttributePath> attributePaths1) = providesOwnSchema.CollectSchema();
      var (runtimeEntityPaths, runtimeAttributePaths) = FinalizeSchema( entityPaths1, attributePaths1, Empty<EntityPath>(), entity );
      return ( runtimeEntityPaths, runtimeAttributePaths );
    }

    // The root entry collects and has no incremental path, so paths recorded against it stay
    // relative to the data source entity.
    SourceWidgetInfo rootSource = new SourceWidgetInfo
    {
      Provider = ( ( root as WidgetValue )?.GetContainingWidget() ) ?? (IDocumentObject) root
    };
    // For a widget value the consumers are the sibling values of the same widget linked to this
    // data source; for anything else, the immediate widget children found by the type walk.
    IEnumerable<IDocumentObject> childWidgets = root switch
    {
      WidgetValue widgetValue => GetReferringWidgetValues( widgetValue ),
      _ => this.typeWalk.Value.GetImmediateChildren( root ).Cast<IDocumentObject>()
    };

    RetrievalSchemaCollectorVisitor visitor = new RetrievalSchemaCollectorVisitor( root );
    // Each child starts a fresh trace holding only the root entry.
    childWidgets.ForEach( childWidget => visitor.Visit( childWidget, new ObjectVisitor.Trace().With( rootSource ) ) );

    var attributePaths = visitor.AttributePaths;
    var entityPaths = visitor.EntityPaths;

    // Partial retrieval is chosen only when the root is a widget value, nothing visited demanded
    // whole objects, and the entity is persistable and not a view entity; ForceFullObjects
    // overrides all of that.
    bool requiresFullObjects = !( root is WidgetValue &&
                                  !visitor.RequiresFullObjects &&
                                  entity.Persistable &&
                                  !entity.IsViewEntity ) ||
                               forceFullObjects;

    if ( requiresFullObjects )
    {
      // In full mode only the first half of each association pair is kept, and only when it has
      // steps; the association step itself is not added.
      var associationOnlyEntityPaths = visitor.AssociationOnlyPaths
        .SelectNotNull( ap => ap.First )
        .Where( ap => ap.HasSteps );
      // Passing true forces FinalizeSchema into its full branch, which folds attribute owners into
      // entity paths and returns no attribute paths.
      var (runtimeEntityPaths, runtimeAttributePaths) = FinalizeSchema( entityPaths, attributePaths, associationOnlyEntityPaths, entity, true );
      return ( runtimeEntityPaths, runtimeAttributePaths );
    }

    // In partial mode each pair becomes one path ending in the association step, e.g. a path Order
    // to Customer plus a step to Address gives Order to Customer to Address.
    IEnumerable<EntityPath> fullAssociations = visitor.AssociationOnlyPaths.Select( ap => RetrievalSchemaCollectorVisitor.CombinePaths( ap.First, ap.Second ) );

    var (runtimeEntityPaths2, runtimeAttributePaths2) = TransformSchema( entityPaths.Concat( fullAssociations ), attributePaths, entity );

    // We're going to need the > ID comparisons in some of these (typically selections),
    //   but they are not expressible as entity or attribute paths

    var withoutIds = runtimeEntityPaths2
      .Where( ep => !runtimeAttributePaths2.Any( ap => ap.StartsWith( ep ) ) )
      .Where( ep => !runtimeEntityPaths2.Any( other => other != ep && other.StartsWith( ep ) ) );

    // An entity path gets "/ID" only when no attribute path and no other entity path starts with
    // its string, e.g. with entity paths P and P/q and attribute P/q/n nothing is added, while a
    // lone path P2 becomes P2/ID.
    var surrogateKeysToAdd = withoutIds.Select( ep => ep + "/ID" );
    // Partial results express every requirement as an attribute path, so the entity list is empty
    // here.
    return ( Empty<string>(), runtimeAttributePaths2.Concat( surrogateKeysToAdd ) );
  }

  /// <summary>
  /// A null data source passes a null root and source, reaching the empty-result branch and
  /// returning false; any attribute path at all means partial retrieval.
  /// </summary>
  public bool RetrievesPartialObjects( DataSource dataSource )
  {
    var (_, attributePaths) = CollectSchema( dataSource?.Container, dataSource, dataSource?.ForceFullObjects ?? false );
    return attributePaths.Any();
  }

  /// <summary>
  /// Converts model paths to runtime strings anchored at the root entity and removes duplicates.
  /// </summary>
  private static (ISet<string> EntityPaths, ISet<string> AttributePaths) TransformSchema(
    IEnumerable<EntityPath> entityPaths,
    IEnumerable<AttributePath> attributePaths,
    IEntity rootEntity )
  {
    return (
      entityPaths.Select( ep => EntityPath.ToRuntimeStringWithStartpoint( rootEntity, ep ) ).Distinct().ToSet(),
      attributePaths.Select( ap => PrependRootEntity( rootEntity, ap ) ).Distinct().ToSet() );
  }

  /// <summary>
  /// Non-persistable roots are always fetched whole; then each attribute contributes its owning
  /// entity path instead of itself, and the attribute set comes back empty.
  /// </summary>
  private static (ISet<string> EntityPaths, ISet<string> AttributePaths) FinalizeSchema(
    IEnumerable<EntityPath> entityPaths,
    IEnumerable<AttributePath> attributePaths,
    IEnumerable<EntityPath> associationOnlyPaths, IEntity rootEntity,
    bool forceFullObjects = false )
  {
    bool requiresFullObjects = !rootEntity.Persistable ||
                               forceFullObjects;

    if ( !requiresFullObjects )
    {
      return TransformSchema( entityPaths.Concat( associationOnlyPaths ), attributePaths, rootEntity );
    }

    // Attributes whose entity path is null add nothing here.
    var entityPathImplicitlyRequiredByAttributes = attributePaths.SelectNotNull( ap => ap.EntityPath );
    return TransformSchema(
      entityPaths.Concat( entityPathImplicitlyRequiredByAttributes.Concat( associationOnlyPaths ) ),
      Empty<AttributePath>(), rootEntity );
  }

  private static string PrependRootEntity( IEntity dataSourceEntity, AttributePath attributePath )
  {
    // Relies on the attribute path's string form, e.g. identifier X and attribute path text p/q
    // give X/p/q.
    return $"{dataSourceEntity.Identifier}/{attributePath}";
  }

  private static IEnumerable<WidgetValue> GetReferringWidgetValues( WidgetValue widgetValue )
  {
    // Scans every stored widget value under the containing widget; a value counts when its linked
    // data source equals this value's data source.
    return widgetValue
      .GetContainingWidget()
      .GetAllStorageObjects<WidgetValue>()
      .Where( value => GetLinkedDataSource( value ) == widgetValue.DataSource );
  }

  private static DataSource? GetLinkedDataSource( WidgetValue value )
  {
    // The value type names a sibling property holding a data source; that property's own data
    // source wins, otherwise its linked one is resolved.
    var referencedWidgetValue = GetReferencedWidgetValue( value, t => t.DataSourceProperty );
    return referencedWidgetValue?.DataSource ?? referencedWidgetValue?.ResolveLinkedDataSource();
  }

  /// <summary>
  /// Looks up, on the object that owns this value's property, the property whose name getProperty
  /// picks from the value type, and returns its value or null when nothing resolves.
  /// </summary>
  private static WidgetValue? GetReferencedWidgetValue( WidgetValue value, Func<WidgetValueType, string> getProperty )
  {
    WidgetProperty container = value.Container;
    WidgetValueType type = container.Type.ValueType;
    return container.Container
      .ResolveProperty( getProperty( type ) )
      ?.Value;
  }

  /// <summary>
  /// Walks widgets and collects paths into three lists that callers read after the walk.
  /// </summary>
  private class RetrievalSchemaCollectorVisitor : PageVisitor
  {
    /// <summary>
    /// Widget values whose linked data source belongs to this container count as selecting the
    /// collected data source.
    /// </summary>
    private readonly IDataSourceContainer root;
    public IList<EntityPath> EntityPaths { get; } = new List<EntityPath>();

    public IList<AttributePath> AttributePaths { get; } = new List<AttributePath>();

    /// <summary>
    /// Each pair holds the path to the object that owns an association and a one-step path across
    /// it; callers decide later whether to join them.
    /// </summary>
    public IList<(EntityPath? First, EntityPath? Second)> AssociationOnlyPaths { get; } = new List<(EntityPath? First, EntityPath? Second)>();

    public RetrievalSchemaCollectorVisitor( IDataSourceContainer root )
    {
      this.root = root;
    }

    /// <summary>
    /// Raised once any collected usage needs whole objects; nothing in the visitor clears it.
    /// </summary>
    public bool RequiresFullObjects { get; private set; }

    protected override void Process( IDocumentObject obj, Trace trace )
    {
      switch ( obj )
      {
        // Snippet parameters mapped to a variable get a trace entry with the parameter as
        // provider, copying the outer source's incremental path and collect flag, so variables
        // inside the snippet resolve like the outer ones; lookups use the outer trace, not the
        // growing one.
        case SnippetCall snippetCall:
          Trace? localTrace =
            snippetCall.ParametersWithVariable<Snippet, SnippetParameter, SnippetParameterMapping>()
              .Aggregate( trace, ( t, p ) =>
              {
                var sourceWidgetInfo = FindSourceWidgetInfo( trace, p.PageVariable );
                if ( sourceWidgetInfo == null )
                  return t;

                return t.With( new SourceWidgetInfo
                {
                  Provider = p.Parameter,
                  IncrementalPath = sourceWidgetInfo.IncrementalPath,
                  ShouldCollect = sourceWidgetInfo.ShouldCollect,
                } );
              } );
          // The snippet body is walked instead of the call's own children, and returning stops the
          // call from being processed again at the end.
          base.VisitNode( snippetCall.Snippet, localTrace );
          return;
        case EntityWidget entityWidget:
          switch ( entityWidget.DataSource )
          {
            // Image viewers need the whole object, and their content is not walked further.
            case ImageViewerSource imageViewer:
              Record( imageViewer.EntityPath, trace, requiresFullObjects: true );
              return;
            // A data view's path is recorded, and its children get an entry whose incremental path
            // extends the source's, e.g. source path Order to Customer plus view path to Address
            // gives Order to Customer to Address.
            case DataViewSource { SourceVariable: var viewSourceVariable } viewSource:
              Record( viewSource.EntityPath, trace, viewSourceVariable, true );
              var sourceWidgetInfo = FindSourceWidgetInfo( trace, viewSourceVariable );
              var incrementalPath = CombinePaths( sourceWidgetInfo?.IncrementalPath, viewSource.EntityPath );
              var newTrace = trace.With( new SourceWidgetInfo
              {
                Provider = entityWidget,
                IncrementalPath = incrementalPath,
                ShouldCollect = ( sourceWidgetInfo?.ShouldCollect ).GetValueOrDefault()
              } );
              base.Process( obj, newTrace );
              return;
            // Any collecting variable passed as a nanoflow parameter forces whole objects.
            case NanoflowSource nanoflowSource:
              nanoflowSource
                .ParametersWithVariable<Nanoflow, IMicroflowParameter, NanoflowParameterMapping>()
                .ForEach( p => RecordFull( trace, p.PageVariable ) );
              break;
            // Variable references in this source's own XPath constraints are recorded against the
            // entries that provide those variables.
            case IXPathConstraintContextProvider xpathSource:
              ( xpathSource ).GetOwnXPathConstraints().ForEach( c => ProcessXPathConstraint( c.Constraint, trace ) );
              break;
          }

          // Other data sources fetch their own objects, so their subtree is walked with collection
          // off; a variable naming an outer provider can still reach a collecting entry through
          // FindSourceWidgetInfo.
          base.Process( obj, trace.With( new SourceWidgetInfo { Provider = entityWidget, ShouldCollect = false } ) );
          return;
        case WidgetValue widgetValue:
          var widgetProperty = widgetValue.Container;
          var type = widgetProperty.Type.ValueType;
          var linkedDataSource = GetLinkedDataSource( widgetValue );
          // True only when the value's linked data source belongs to the container being
          // collected.
          var selectsWidgetDataSource = linkedDataSource?.Container == this.root;
          // Values tied to another data source push a non-collecting entry for their widget, so
          // lookups without a variable stop at it.
          var newTrace3 = linkedDataSource != null && linkedDataSource.Container != this.root
            ? trace.With( new SourceWidgetInfo { Provider = widgetProperty.GetContainingWidget(), ShouldCollect = false } )
            : trace;
          switch ( type.Type )
          {
            case WidgetValueTypeEnum.Attribute:
              // A value bound to the collected data source reads one attribute; metadata values on
              // custom XPath sources are skipped.
              if ( selectsWidgetDataSource && widgetValue.AttributePath != null )
              {
                if ( !( widgetProperty.Value.Type.IsMetaData && linkedDataSource is CustomWidgetXPathSource ) )
                  Record( widgetValue.AttributePath, trace );
                break;
              }

              // Attributes with an entity property or another linked data source are skipped;
              // otherwise the attribute's entity path is recorded with whole objects required,
              // through the attribute target's source variable.
              var entityPath2 = widgetValue.AttributePath?.EntityPath;
              if ( !string.IsNullOrEmpty( type.EntityProperty ) || linkedDataSource != null )
                break;
              Record( entityPath2, trace, widgetValue.AttributeTarget?.Source );
              break;
            case WidgetValueTypeEnum.Entity:
              var entityPath = widgetValue.EntityPath;
              // Entity values record without forcing whole objects; unless the property is
              // metadata, the selectable objects they point to are walked too.
              if ( entityPath == null ||
                   ( widgetProperty.Value.Type.IsMetaData && linkedDataSource is CustomWidgetXPathSource ) )
                break;
              var sourceVariable = widgetValue.EntityTarget?.Source;
              Record( entityPath, newTrace3, sourceVariable, false );
              if ( widgetProperty.Value.Type.IsMetaData )
                break;
              VisitReferredDataSource( widgetValue, entityPath, sourceVariable, newTrace3 );
              break;
            case WidgetValueTypeEnum.Expression:
              if ( widgetValue.Expression == null )
                break;
              ProcessExpression( widgetValue.Expression, newTrace3 );
              break;
            case WidgetValueTypeEnum.Selection:
            case WidgetValueTypeEnum.Form:
              // Selections and forms require whole objects.
              Record( widgetValue.EntityPath, trace, requiresFullObjects: true );
              break;
            case WidgetValueTypeEnum.Object:
            case WidgetValueTypeEnum.EntityList:
              // Object and list values walk their nested values with the adjusted trace and
              // return, skipping the plain walk at the end.
              base.Process( obj, newTrace3 );
              return;
          }

          break;
        // A non-default source variable resolves against its own provider; otherwise the nearest
        // entry is used.
        case ClientTemplateParameter c when c.AttributePath != null:
          var pageVariable = c.SourceVariable;
          if ( pageVariable != null && !pageVariable.IsDefault )
            Record( c.AttributePath, trace, pageVariable );
          else
            Record( c.AttributePath, trace );

          break;
        case ClientTemplateParameter c when c.Expression != null:
          ProcessExpression( c.Expression, trace );

          break;
        // Only the entity part of the attribute path is recorded, with whole objects required by
        // default.
        case IAttributePathContainer attributePathContainer:
          var attributePath = attributePathContainer.AttributePath;
          var entityPath1 = attributePath?.EntityPath;
          var microflowParameter = ( attributePathContainer as ISourceVariableContainer )?.SourceVariable;
          Record( entityPath1, trace, microflowParameter );
          break;
        // File and image upload widgets force whole objects when their entry collects.
        case FileManager or ImageUploader:
          Record( new RootEntityPath( Zenranix.Modeler.Projects.SystemModule.FileDocumentId ), trace );
          break;
        // A setting whose target is a variable attribute records that attribute; other targets
        // record nothing.
        case IConditionalSettingsImpl conditionalSettings when conditionalSettings.AttributeId != null:
          var sourceVariable1 = ( conditionalSettings as ISourceVariableContainer )?.SourceVariable;
          if ( conditionalSettings.TargetOfVariable is AttributeOfVariable { Path: { } path } )
          {
            if ( sourceVariable1 != null && !sourceVariable1.IsDefault )
              Record( path, trace, sourceVariable1 );
            else
              Record( path, trace );
          }

          break;
        case IConditionalSettingsImpl conditionalSettings when conditionalSettings.Expression != null:
          ProcessExpression( conditionalSettings.Expression, trace );

          break;
        case Appearance appearance:
          if ( appearance.DynamicClasses != null )
          {
            ProcessExpression( appearance.DynamicClasses, trace );
          }

          break;
        case IFlowParameterMapping mapping:
          if ( mapping.Expression != null )
          {
            ProcessExpression( mapping.Expression, trace );
          }

          break;
        case TemplateParameter templateParameter:
          if ( templateParameter.Expression != null )
          {
            ProcessExpression( templateParameter.Expression, trace );
          }

          break;
      }

      // Every case that breaks out of the switch still walks the object's children with the
      // unchanged trace.
      base.Process( obj, trace );
    }

    /// <summary>
    /// Only expressions in a page context can reference page variables; others are ignored.
    /// </summary>
    private void ProcessExpression( MicroflowExpression expression, Trace trace )
    {
      if ( expression.Context is not PageExpressionContext context )
        return;
      foreach ( var expr in expression.GetAllExprs<VariableExpr>() )
      {
        var pageVariable = context.FindVariable( expr.VariableName ).Value;
        // Primitive parameters and row or column indexes have no entity members to fetch.
        if ( pageVariable.Source is not ( PageVariableSource.PrimitiveParameter or PageVariableSource.RowIndex or PageVariableSource.ColumnIndex ) )
        {
          var dataType = pageVariable.Type;
          EntityPath entityPath1 = new RootEntityPath( dataType.EntityId );
          PathStep? microflowExpressionStep = expr.Member;
          // Leading entity steps extend the path; e.g. a variable of entity E, an entity step
          // through association a to F, then attribute n yields E to F with attribute n.
          while ( microflowExpressionStep is Zenranix.Modeler.Microflows.Expressions.EntityStep entityStep )
          {
            entityPath1 = entityPath1.AddStep( new EntityPathStep( entityStep.AssociationId, entityStep.EntityId ) );
            microflowExpressionStep = entityStep.Member;
          }

          // The final member decides the kind: association, attribute, or otherwise the entity
          // path itself without forcing whole objects.
          switch ( microflowExpressionStep )
          {
            case AssociationStep { AssociationId: var assocId }:
              RecordAssociation( assocId, entityPath1, trace, pageVariable );
              break;
            case AttributeStep { Attribute: { } attribute }:
              Record( new AttributePath( entityPath1, attribute ), trace, pageVariable );
              break;
            default:
              Record( entityPath1, trace, pageVariable, false );
              break;
          }
        }
      }
    }

    /// <summary>
    /// Only one step is examined: an attribute step with an ID or an association step; other shapes
    /// record nothing.
    /// </summary>
    private void ProcessXPathConstraint( XPathConstraint constraint, Trace trace )
    {
      if ( constraint.Context is not PageXPathConstraintContext context )
        return;

      foreach ( var expr in constraint.GetAllExprs<XPathVariableExpr>() )
      {
        var ctxVariable = context.PageVariables.FirstOrDefault( p => p.Name == expr.VariableName );
        // Unknown variables and row indexes are skipped.
        if ( ctxVariable == null || ctxVariable.Source == PageVariableSource.RowIndex )
        {
          continue;
        }

        var dataType = ctxVariable.Type;
        RootEntityPath entityPath = new RootEntityPath( dataType.EntityId );
        XPathStep? pathStep = expr.Member;
        switch ( pathStep )
        {
          case XPathAttributeStep { AttributeId: { HasValue: true } } attributeStep:
            Record( new AttributePath( entityPath, attributeStep.AttributeId.Value ), trace, ctxVariable );
            break;

          case XPathAssociationStep { AssociationId: var assocId }:
            RecordAssociation( assocId, entityPath, trace, ctxVariable );
            break;
        }
      }
    }

    /// <summary>
    /// The whole-object flag is raised whenever the entry collects, even when the combined path has
    /// no steps and is not stored.
    /// </summary>
    private void Record( EntityPath? entityPath, Trace trace, PageVariable? sourceVariable = null, bool requiresFullObjects = true )
    {
      RecordConditional( trace, sourceVariable, incrementalPath =>
      {
        this.RequiresFullObjects |= requiresFullObjects;
        var combinedPath = CombinePaths( incrementalPath, entityPath );
        if ( combinedPath is { HasSteps: true } )
        {
          this.EntityPaths.Add( combinedPath );
        }
      } );
    }

    /// <summary>
    /// The providing entry's incremental path is prefixed, so stored attribute paths are relative
    /// to the data source entity.
    /// </summary>
    private void Record( AttributePath attributePath, Trace trace, PageVariable? sourceVariable = null )
    {
      RecordConditional( trace, sourceVariable, incrementalPath =>
      {
        var combinedPath = CombinePaths( incrementalPath, attributePath );
        if ( combinedPath != null )
        {
          this.AttributePaths.Add( combinedPath );
        }
      } );
    }

    /// <summary>
    /// The far side is resolved from the end entity of the parent path, so the recorded step ends
    /// at the entity on the other side of the association; the pair is kept if either part has
    /// steps.
    /// </summary>
    private void RecordAssociation( AssociationIdentifier associationId, EntityPath parentPath, Trace trace, PageVariable? sourceVariable )
    {
      var source = parentPath.EndPointId.Resolve( sourceVariable );
      var target = associationId.ResolveSystemAware( sourceVariable, source ).OtherSide( source ).Identifier;
      var associationEntityPath = new StepsEntityPath( new EntityPathStep( associationId, target ) );

      RecordConditional( trace, sourceVariable, incrementalPath =>
      {
        var fullPath = CombinePaths( incrementalPath, parentPath );
        if ( fullPath != null && ( fullPath.HasSteps || associationEntityPath.HasSteps ) )
        {
          this.AssociationOnlyPaths.Add( ( fullPath, associationEntityPath ) );
        }
      } );
    }

    private void RecordFull( Trace trace, PageVariable? sourceVariable = null )
    {
      RecordConditional( trace, sourceVariable, _ => { this.RequiresFullObjects = true; } );
    }

    /// <summary>
    /// A default variable counts as no variable, so the nearest entry is used; the callback runs
    /// only when the chosen entry collects, receiving its incremental path.
    /// </summary>
    private static void RecordConditional( Trace trace, PageVariable? sourceVariable, Action<EntityPath?> record )
    {
      var pageVariable = sourceVariable is { IsDefault: false } ? sourceVariable : null;
      var sourceWidgetInfo = FindSourceWidgetInfo( trace, pageVariable );
      if ( sourceWidgetInfo is { ShouldCollect: true } )
        record( sourceWidgetInfo.IncrementalPath );
    }

    /// <summary>
    /// Without a variable the last SourceWidgetInfo in the trace is used; with one, the first entry
    /// whose provider is the variable's provider, or null if none matches.
    /// </summary>
    private static SourceWidgetInfo? FindSourceWidgetInfo( Trace trace, PageVariable? customSource = null )
    {
      if ( customSource == null )
        return trace.LastStep<SourceWidgetInfo>();

      INamedObject? variableProvider = customSource.VariableProvider;
      return trace.Steps.OfType<SourceWidgetInfo>().FirstOrDefault( ew => ew.Provider == variableProvider );
    }

    /// <summary>
    /// Appends the steps of second to first, ignoring second's start; if either is null the other
    /// is returned, and two nulls give null.
    /// </summary>
    public static EntityPath? CombinePaths( [CanBeNull] EntityPath? first, [CanBeNull] EntityPath? second )
    {
      EntityPath? result;
      if ( first != null && second != null )
      {
        result = second.Steps.Aggregate( first, ( pathSoFar, step ) => pathSoFar.AddStep( step ) );
      }
      else
      {
        result = first;
        if ( first == null )
          return second;
      }

      return result;
    }

    /// <summary>
    /// The attribute path is re-rooted under first; with no first it is returned as is.
    /// </summary>
    private static AttributePath? CombinePaths( [CanBeNull] EntityPath? first, [NotNull] AttributePath second )
    {
      return first == null ? second : new AttributePath( CombinePaths( first, second.EntityPath ), second.AttributeId );
    }

    /// <summary>
    /// Visits the remote widget that this widget is selected by, which resources the local <paramref name="entityPath"/>
    /// </summary>
    private void VisitReferredDataSource( WidgetValue widgetValue, EntityPath entityPath, PageVariable? sourceVariable, Trace trace )
    {
      // Runs only when the value's entry collects; the sibling holding selectable objects is
      // walked by a new visitor rooted at it, starting from the combined path, and its results and
      // flag are merged in.
      RecordConditional(
        trace,
        sourceVariable,
        incrementalPath =>
        {
          var selectionWidgetValue = GetReferencedWidgetValue( widgetValue, t => t.SelectableObjectsProperty );
          if ( selectionWidgetValue == null )
            return;

          var combinedPath = CombinePaths( incrementalPath, entityPath );
          var rootSource = new SourceWidgetInfo { Provider = selectionWidgetValue.GetContainingWidget(), IncrementalPath = combinedPath };
          var childWidgets = GetReferringWidgetValues( selectionWidgetValue );

          var visitor = new RetrievalSchemaCollectorVisitor( selectionWidgetValue );
          childWidgets.ForEach( childWidget =>
          {
            // The starting value is skipped so it is not walked again from within its own
            // referral.
            if ( childWidget != widgetValue )
              visitor.Visit( childWidget, new ObjectVisitor.Trace().With( rootSource ) );
          } );

          this.EntityPaths.AddRange( visitor.EntityPaths );
          this.AttributePaths.AddRange( visitor.AttributePaths );
          this.AssociationOnlyPaths.AddRange( visitor.AssociationOnlyPaths );
          this.RequiresFullObjects |= visitor.RequiresFullObjects;
        } );
    }
  }

  /// <summary>
  /// One trace entry: who provides a variable and how paths under it extend the root path.
  /// </summary>
  private class SourceWidgetInfo
  {
    /// <summary>
    /// The document that provides this data source
    /// </summary>
    public required IDocumentObject Provider { get; init; }

    /// <summary>
    /// Entity path that will be appended when resourcing relative to new variables in <see cref="Provider"/>
    /// </summary>
    [CanBeNull]
    public EntityPath? IncrementalPath { get; init; }

    /// <summary>
    /// New entries collect unless set otherwise.
    /// </summary>
    public bool ShouldCollect { get; init; } = true;
  }
}
