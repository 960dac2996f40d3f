/*
 * Translates the modeler's microflow objects, data types and enums into the MarsService model and,
 * for several enums, back again. ConvertToMxObject runs CreateMxObject's type switch, which sends
 * each event, split, merge, loop or action activity to the matching model constructor or Create
 * factory; it then stamps the source object's ID on the result. The data type helpers reduce a
 * DataType to an MxType, and for object and list types they resolve the entity through the project
 * reached from a context, which splits persistable from non-persistable entities. The rest are
 * enum mappings that throw on any value they do not list, and GetMxCallers counts documents by SDK
 * name.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.ObleVio.MarsService.Model;
using Zenranix.Modeler.ObleVio.MarsService.Model.Actions;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.MicroflowActions.ShowMessageActions;
using PageReference = Zenranix.Modeler.WebUI.MicroflowActions.ShowPageActions.PageReference;

namespace Zenranix.Modeler.ObleVio.MarsService
{
  internal static partial class MicroflowObjectsExtensions
  {    
    /// <summary>
    /// Counts documents per SDK name, read from the ModelClassAttribute on each document's runtime
    /// type; documents whose type lacks the attribute share the key "Unknown$Unknown". Example: two
    /// documents of one annotated class plus one unannotated document give two callers, with counts
    /// 2 and 1, listed in the order each key first appears.
    /// </summary>
    public static IEnumerable<MxCaller> GetMxCallers(this IEnumerable<IDocument> documents)
    {
      return documents
             .Select(x => x.GetType().GetCustomAttribute<ModelClassAttribute>()?.SdkName ?? "Unknown$Unknown")
             .ToList()
             .GroupBy(x => x)
             .Select(x => new MxCaller(x.Key, x.Count()))
             .ToList();
    }

    /// <summary>
    /// Only a null from CreateMxObject, meaning the object is not one of the switched kinds,
    /// becomes a failure. A failed inner result, including an exception thrown by a factory, is not
    /// passed on; it is replaced by a placeholder, so the caller still gets a success.
    /// </summary>
    public static Result<MxObject> ConvertToMxObject(this IMicroflowObject mfObject)
    {
      var mxObject = CreateMxObject(mfObject);
      if (mxObject == null)
      {
        return Result.Failure<MxObject>("Unsupported microflow object");
      }

      // Keeps the built model when creation worked, otherwise substitutes a
      // PlaceholderActivityModel so the object still shows up as an activity.
      var result = mxObject.Value.Successful 
        ? mxObject.Value.Value 
        : new PlaceholderActivityModel();

      // Both real and placeholder models carry the source object's ID, so converted objects can be
      // matched back to the microflow by ID.
      result.Id = mfObject.ID.ToString();
      return Result.Success(result);
    }

    /// <summary>
    /// Returns null for an unsupported object category and a failed result for a thrown exception.
    /// Models built with plain constructors are returned directly and converted implicitly to the
    /// nullable result type.
    /// </summary>
    private static Result<MxObject>? CreateMxObject(IMicroflowObject mfObject)
    {
      // Any exception from a Create factory is caught below and turned into a failure, which
      // ConvertToMxObject then turns into a placeholder.
      try
      {
        switch (mfObject)
        {
          case StartEvent _:
            return new StartEventModel();
          case EndEvent endEvent:
            return EndEventModel.Create(endEvent);
          case ErrorEvent _:
            return new ErrorEventModel();
          case ContinueEvent _:
            return new ContinueEventModel();          
          case BreakEvent _:
            return new BreakEventModel();
          case ExclusiveSplit exclusiveSplit:
            return ExclusiveSplitModel.Create(exclusiveSplit);
          case InheritanceSplit _:
            return new InheritanceSplitModel();
          case ExclusiveMerge _:
            return new ExclusiveMergeModel();
          case LoopedActivity loopedActivity:
            return LoopedActivityModel.Create(loopedActivity);
          // Action activities are classified again by the action they hold. Any action type not
          // listed still yields a successful placeholder rather than null.
          case ActionActivity actionActivity:           
            switch (actionActivity.Action)
            {
              case CastAction castAction:
                return CastActionModel.Create(castAction);
              case CreateChangeAction createChangeAction:
                return CreateObjectActionModel.Create(createChangeAction);
              case ChangeAction changeAction:
                return ChangeObjectActionModel.Create(changeAction);
              case CommitAction commitAction:
                return CommitObjectActionModel.Create(commitAction);                
              case DeleteAction deleteAction:
                return DeleteObjectActionModel.Create(deleteAction);
              // Retrieves split by their source, database or association, with each source going
              // to its own model. A retrieve action with any other source is not matched by these
              // two cases and, unless a later case fits it, gets the placeholder.
              case RetrieveAction retrieveAction when retrieveAction.RetrieveSource is DatabaseRetrieveSource databaseRetrieveSource:
                return RetrieveActionModel.Create(retrieveAction, databaseRetrieveSource);
              case RetrieveAction retrieveAction when retrieveAction.RetrieveSource is AssociationRetrieveSource associationRetrieveSource:
                return RetrieveByAssociationActionModel.Create(retrieveAction, associationRetrieveSource);              
              case RollbackAction rollbackAction:
                return RollbackActionModel.Create(rollbackAction);
              case AggregateAction aggregateAction:
                return AggregateListActionModel.Create(aggregateAction);
              case ChangeListAction changeListAction:
                return ChangeListActionModel.Create(changeListAction);
              case ListOperationAction listOperationAction:
                return ListOperationActionModel.Create(listOperationAction);
              case CreateListAction createListAction:
                return CreateListActionModel.Create(createListAction);              
              case DocumentTemplates.GenerateDocumentAction.GenerateDocumentAction generateDocumentAction:
                return GenerateDocumentActionModel.Create(generateDocumentAction);
              case LogMessageAction logMessageAction:
                return LogMessageActionModel.Create(logMessageAction);
              case Integration.RestCallAction restCallAction:
                return RestCallActionModel.Create(restCallAction);
              case Integration.WebServiceCallAction webServiceCallAction:
                return WebServiceCallActionModel.Create(webServiceCallAction);
              case Integration.AppServiceCallAction appServiceCallAction:
                return AppServiceCallActionModel.Create(appServiceCallAction);
              case Integration.ExportAction exportAction:
                return ExportWithMappingActionModel.Create(exportAction);
              case Integration.ImportAction importAction:
                return ImportWithMappingActionModel.Create(importAction);
              case WebUI.MicroflowActions.CloseFormActions.CloseFormAction closeFormAction:
                return CloseFormActionModel.Create(closeFormAction);
              case WebUI.MicroflowActions.DownloadFile.DownloadFileAction downloadFileAction:
                return DownloadFileActionModel.Create(downloadFileAction);
              case WebUI.MicroflowActions.ShowHomePageActions.ShowHomePageAction showHomePageAction:
                return ShowHomePageActionModel.Create(showHomePageAction);
              case WebUI.MicroflowActions.ShowMessageActions.ShowMessageAction showMessageAction:
                return ShowMessageActionModel.Create(showMessageAction);
              case WebUI.MicroflowActions.ShowPageActions.ShowPageAction showPageAction:
                return ShowPageActionModel.Create(showPageAction);
              case WebUI.MicroflowActions.ValidationFeedbackActions.ValidationFeedbackAction validationFeedbackAction:
                return ValidationFeedbackActionModel.Create(validationFeedbackAction);
              case JavaActions.CallActions.JavaActionCallAction javaActionCallAction:
                return JavaActionCallActionModel.Create(javaActionCallAction);
              case MicroflowCallAction microflowCallAction:
                return MicroflowCallActionModel.Create(microflowCallAction);
              case ChangeVariableAction changeVariableAction:
                return ChangeVariableActionModel.Create(changeVariableAction);
              case CreateVariableAction createVariableAction:
                return CreateVariableActionModel.Create(createVariableAction);
              // Unlike the outer default, an unknown action counts as supported and becomes a
              // placeholder activity.
              default:
                return new PlaceholderActivityModel();
            }            
          // Any other microflow object yields null, which ConvertToMxObject reports as
          // "Unsupported microflow object".
          default:
            return null;
        }
      }
      catch (Exception e)
      {
        return Result.Failure<MxObject>(e);
      }      
    }
      
    /// <summary>
    /// The parameter itself is passed as the context, so an entity-typed parameter is resolved
    /// through the parameter's own project.
    /// </summary>
    public static MxType? GetMxType(this IMicroflowParameter parameter)
    {
      return parameter.Type.GetMxType(parameter);
    }

    /// <summary>
    /// Succeeds only when the data type maps to an MxType and that type is in supportedMxTypes. An
    /// unresolvable entity or an Unknown kind gives null and so a failure. An unlisted kind throws
    /// ArgumentException from GetMxType, and this method does not catch it.
    /// </summary>
    public static Result<MxType> ConvertToMxType(this DataType dataType, IEnumerable<MxType> supportedMxTypes, IHasContext context)
    {
      var mxType = dataType.GetMxType(context);
      return mxType.HasValue && supportedMxTypes.Contains(mxType.Value)
        ? Result.Success(mxType.Value)
        : Result.Failure<MxType>($"Unsupported DataType. {dataType}");
    }

    /// <summary>
    /// Object and list types are classified by entity persistence only when a context is given.
    /// Without a context they fall through to the switch on Kind.
    /// </summary>
    private static MxType? GetMxType(this DataType dataType, IHasContext context = null)
    {
      var kind = dataType.Kind;

      // Entity lookup goes through the project; an entity id that does not resolve yields null
      // instead of a guess.
      if (dataType.IsObjectOrList && context != null)
      {
        var entity = context.GetProject().Resolve(dataType.EntityId);
        if (entity == null)
        {
          return null;
        }
        // Example: a list of a non-persistable entity gives NPEList, and a single object of a
        // persistable entity gives PE.
        return dataType.IsObject
          ? entity.Persistable ? MxType.PE : MxType.NPE
          : entity.Persistable ? MxType.PEList : MxType.NPEList;
      }

      switch (kind)
      {
        case DataTypeKind.Binary:
          return MxType.Binary;
        case DataTypeKind.Boolean:
          return MxType.Boolean;
        case DataTypeKind.Enumeration:
          return MxType.Enumeration;
        // Decimal, Float and Integer all collapse to Number, so the mapping cannot be reversed
        // exactly; GetDataType turns Number back into Decimal.
        case DataTypeKind.Decimal:
          return MxType.Number;
        case DataTypeKind.Float:
          return MxType.Number;
        case DataTypeKind.Integer:
          return MxType.Number;
        case DataTypeKind.String:
          return MxType.String;
        case DataTypeKind.DateTime:
          return MxType.DateTime;
        case DataTypeKind.Void:
          return MxType.Void;
        // Unknown maps to null, unlike an unlisted kind, which throws below.
        case DataTypeKind.Unknown:
          return null;
        default:
          throw new ArgumentException($"Unsupported DataType. {dataType}");
      }
    }

    /// <summary>
    /// Maps back to a generic DataType and loses detail. Number becomes Decimal, both object
    /// MxTypes become AnyObject, both list MxTypes become AnyList, and Enumeration becomes
    /// AnyEnumeration. Example: GetDataType(GetMxType(Integer)) is Decimal.
    /// </summary>
    public static DataType GetDataType(this MxType mxType)
    {
      switch (mxType)
      {
        case MxType.Binary:
          return DataType.Binary;
        case MxType.Boolean:
          return DataType.Boolean;
        case MxType.Enumeration:
          return DataType.AnyEnumeration;
        case MxType.Number:
          return DataType.Decimal;
        case MxType.String:
          return DataType.String;
        case MxType.Void:
          return DataType.Void;
        case MxType.DateTime:
          return DataType.DateTime;
        case MxType.PE:
          return DataType.AnyObject;
        case MxType.NPE:
          return DataType.AnyObject;
        case MxType.PEList:
          return DataType.AnyList;
        case MxType.NPEList:
          return DataType.AnyList;
        default:
          throw new ArgumentException($"Unsupported MXType. {mxType}");
      }
    }

    /// <summary>
    /// This predicate and the three below return false when the shape (object or list) differs or
    /// when the entity does not resolve. So for an unresolved entity, both the persistable and
    /// not-persistable checks are false. Unlike GetMxType, they dereference context without a null
    /// test.
    /// </summary>
    public static bool IsPersistableObject(this DataType dataType, IHasContext context)
    {
      if (!dataType.IsObject)
      {
        return false;
      }
      var entity = context.GetProject().Resolve(dataType.EntityId);
      return entity != null && entity.Persistable;
    }
    
    public static bool IsPersistableList(this DataType dataType, IHasContext context)
    {
      if (!dataType.IsList)
      {
        return false;
      }
      var entity = context.GetProject().Resolve(dataType.EntityId);
      return entity != null && entity.Persistable;
    }

    public static bool IsNotPersistableObject(this DataType dataType, IHasContext context)
    {
      if (!dataType.IsObject)
      {
        return false;
      }
      var entity = context.GetProject().Resolve(dataType.EntityId);
      return entity != null && !entity.Persistable;
    }
    
    public static bool IsNotPersistableList(this DataType dataType, IHasContext context)
    {
      if (!dataType.IsList)
      {
        return false;
      }
      var entity = context.GetProject().Resolve(dataType.EntityId);
      return entity != null && !entity.Persistable;
    }

    /// <summary>
    /// Empty and unknown data types never intersect. The four entity-based MxTypes are checked with
    /// the matching shape-and-persistence predicate, so a persistable object type never matches a
    /// non-persistable list.
    /// </summary>
    public static bool TypesIntersect(this DataType dataType, MxType obleVioType, IHasContext context)
    {
      if (dataType.IsUnknown || dataType.IsEmpty)
      {
        return false;
      }

      if (obleVioType.IsPersistableObject())
      {
        return dataType.IsPersistableObject(context);
      }

      if (obleVioType.IsPersistableList())
      {
        return dataType.IsPersistableList(context);
      }

      if (obleVioType.IsNotPersistableObject())
      {
        return dataType.IsNotPersistableObject(context);
      }

      if (obleVioType.IsNotPersistableList())
      {
        return dataType.IsNotPersistableList(context);
      }
     
      // Non-entity MxTypes match when the data type's Kind appears in the set of kinds
      // GetDataTypeKinds gives for that MxType.
      return GetDataTypeKinds(obleVioType).Contains(dataType.Kind);
    }
    
    /// <summary>
    /// The guarded case must stay ahead of the plain ConstantRange case: a single-object constant
    /// range means First, and any other constant range means All. A null range matches no type
    /// pattern and throws.
    /// </summary>
    public static RangeType GetMxRange(this Range range)
    {
      switch (range)
      {
        case ConstantRange constantRange when constantRange.SingleObject:
          return RangeType.First;
        case ConstantRange _:
          return RangeType.All;
        case CustomRange _:
          return RangeType.Custom;
        default:
          throw new InvalidOperationException($"Unsupported range: {range}");
      }
    }

    /// <summary>
    /// Maps the five aggregate functions one to one by name. The reverse mapping follows, and both
    /// throw on any other value.
    /// </summary>
    public static AggregateFunctionType GetAggregateFunctionType(this AggregateFunctionEnum function)
    {
      switch (function)
      {
        case AggregateFunctionEnum.Average:
          return AggregateFunctionType.Average;
        case AggregateFunctionEnum.Count:
          return AggregateFunctionType.Count;
        case AggregateFunctionEnum.Maximum:
          return AggregateFunctionType.Maximum;
        case AggregateFunctionEnum.Minimum:
          return AggregateFunctionType.Minimum;
        case AggregateFunctionEnum.Sum:
          return AggregateFunctionType.Sum;
      }

      throw new InvalidOperationException($"Unsupported aggregate function: {function}");
    }

    public static AggregateFunctionEnum GetAggregateFunctionEnum(this AggregateFunctionType function)
    {
      switch (function)
      {
        case AggregateFunctionType.Average:
          return AggregateFunctionEnum.Average;
        case AggregateFunctionType.Count:
          return AggregateFunctionEnum.Count;
        case AggregateFunctionType.Maximum:
          return AggregateFunctionEnum.Maximum;
        case AggregateFunctionType.Minimum:
          return AggregateFunctionEnum.Minimum;
        case AggregateFunctionType.Sum:
          return AggregateFunctionEnum.Sum;
      }

      throw new InvalidOperationException($"Unsupported aggregate function: {function}");
    }

    /// <summary>
    /// CustomWithRollback maps to Custom; the other three keep their names.
    /// </summary>
    public static MarsErrorHandlingType GetMarsErrorHandlingType(this ErrorHandlingType errorHandlingType)
    {
      switch (errorHandlingType)
      {
        case ErrorHandlingType.Continue:
          return MarsErrorHandlingType.Continue;
        case ErrorHandlingType.CustomWithRollback:
          return MarsErrorHandlingType.Custom;
        case ErrorHandlingType.CustomWithoutRollback:
          return MarsErrorHandlingType.CustomWithoutRollback;
        case ErrorHandlingType.Rollback:
          return MarsErrorHandlingType.Rollback;
      }
      
      throw new InvalidOperationException($"Unsupported error handling type: {errorHandlingType}");
    }

    /// <summary>
    /// Four list operations map by name in each direction, and each direction throws on any other
    /// value.
    /// </summary>
    public static ChangeFunctionType GetChangeFunctionType(this ChangeListActionOperation operation)
    {
      switch (operation)
      {
        case ChangeListActionOperation.Add:
          return ChangeFunctionType.Add;
        case ChangeListActionOperation.Clear:
          return ChangeFunctionType.Clear;
        case ChangeListActionOperation.Remove:
          return ChangeFunctionType.Remove;
        case ChangeListActionOperation.Set:
          return ChangeFunctionType.Set;
      }
      
      throw new InvalidOperationException($"Unsupported change list operation: {operation}");
    }

    public static ChangeListActionOperation GetChangeListOperation(this ChangeFunctionType type)
    {
      switch (type)
      {
        case ChangeFunctionType.Add:
          return ChangeListActionOperation.Add;
        case ChangeFunctionType.Clear:
          return ChangeListActionOperation.Clear;
        case ChangeFunctionType.Remove:
          return ChangeListActionOperation.Remove;
        case ChangeFunctionType.Set:
          return ChangeListActionOperation.Set;
      }
      
      throw new InvalidOperationException($"Unsupported change function type: {type}");
    }

    /// <summary>
    /// The three commit options map by name in each direction, so a round trip returns the starting
    /// value.
    /// </summary>
    public static CommitType GetCommitType(this CommitEnum commit)
    {
      switch (commit)
      {
        case CommitEnum.Yes:
          return CommitType.Yes;
        case CommitEnum.YesWithoutEvents:
          return CommitType.YesWithoutEvents;
        case CommitEnum.No:
          return CommitType.No;
      }

      throw new InvalidOperationException($"Unsupported commit option: {commit}");
    }

    public static CommitEnum GetCommitEnum(this CommitType commit)
    {
      switch (commit)
      {
        case CommitType.Yes:
          return CommitEnum.Yes;
        case CommitType.YesWithoutEvents:
          return CommitEnum.YesWithoutEvents;
        case CommitType.No:
          return CommitEnum.No;
      }

      throw new InvalidOperationException($"Unsupported commit option: {commit}");
    }

    /// <summary>
    /// The six log levels map by name in each direction; any other value throws.
    /// </summary>
    public static LogLevelType GetLogLevelType(this LogLevel level)
    {
      switch (level)
      {
        case LogLevel.Critical:
          return LogLevelType.Critical;
        case LogLevel.Error:
          return LogLevelType.Error;
        case LogLevel.Warning:
          return LogLevelType.Warning;
        case LogLevel.Trace:
          return LogLevelType.Trace;
        case LogLevel.Debug:
          return LogLevelType.Debug;
        case LogLevel.Info:
          return LogLevelType.Info;
      }
      
      throw new InvalidOperationException($"Unsupported log level type: {level}");
    }

    public static LogLevel GetLogLevel(this LogLevelType level)
    {
      switch (level)
      {                
        case LogLevelType.Critical:
          return LogLevel.Critical;
        case LogLevelType.Error:
          return LogLevel.Error;
        case LogLevelType.Warning:
          return LogLevel.Warning;
        case LogLevelType.Trace:
          return LogLevel.Trace;
        case LogLevelType.Debug:
          return LogLevel.Debug;
        case LogLevelType.Info:
          return LogLevel.Info;
      }

      throw new InvalidOperationException($"Unsupported log level type: {level}");
    }
    
    /// <summary>
    /// A Reference with the Default owner is OneToMany, and with the Both owner it is OneToOne. A
    /// ReferenceSet is ManyToMany whatever the owner. A Reference with any other owner breaks out
    /// to the throw, whose message names only the association type.
    /// </summary>
    public static MultiplicityType GetMultiplicityType(this AssociationType associationType, 
      AssociationOwner owner)
    {
      switch (associationType)
      {
        case AssociationType.Reference:
          if (owner == AssociationOwner.Default) return MultiplicityType.OneToMany;
          if (owner == AssociationOwner.Both) return MultiplicityType.OneToOne;
          break;
        case AssociationType.ReferenceSet:
          return MultiplicityType.ManyToMany;
      }
      
      throw new InvalidOperationException($"Unsupported association type: {associationType}");
    }
        
    /// <summary>
    /// The three message kinds map by name in each direction; any other value throws.
    /// </summary>
    public static MessageType GetMessageType(this ShowMessageType messageType)
    {
      switch (messageType)
      {
        case ShowMessageType.Error:
          return MessageType.Error;
        case ShowMessageType.Warning:
          return MessageType.Warning;
        case ShowMessageType.Information:
          return MessageType.Information;
      }

      throw new InvalidOperationException($"Unsupported message type: {messageType}");
    }

    public static ShowMessageType GetShowMessageType(this MessageType messageType)
    {
      switch (messageType)
      {
        case MessageType.Warning:
          return ShowMessageType.Warning;
        case MessageType.Error:
          return ShowMessageType.Error;
        case MessageType.Information:
          return ShowMessageType.Information;
      }

      throw new InvalidOperationException($"Unsupported message type: {messageType}");
    }

    /// <summary>
    /// The condition is classified by its runtime type as a rule or an expression. A null or any
    /// other subtype matches neither case and throws.
    /// </summary>
    public static SplitConditionType GetSplitConditionType(this SplitCondition splitCondition)
    {
      switch (splitCondition)
      {
        case RuleSplitCondition _:
          return SplitConditionType.Rule;
        case ExpressionSplitCondition _:
          return SplitConditionType.Expression;
      }
      
      throw new InvalidOperationException($"Unsupported split condition type: {splitCondition}");
    }
  }
}
