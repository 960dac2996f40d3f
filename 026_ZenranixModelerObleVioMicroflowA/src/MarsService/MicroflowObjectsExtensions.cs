/*
 * Translates the modeler's microflow objects, data types and enums into the service model used
 * here, and some enums back again. ConvertToMxObject passes each object to CreateMxObject, which
 * picks a model factory by the object's runtime type and, for action activities, by the action's
 * type. The type helpers map a DataType to an MxType and resolve entities through the project to
 * tell persistable objects and lists from non-persistable ones. TypesIntersect builds on them to
 * test a data type against a service type. The remaining methods are one-to-one enum mappings that
 * throw on any value they do not list, and GetMxCallers tallies documents by their SDK name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DocumentTemplates.GenerateDocumentAction;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.JavaActions.CallActions;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.MicroflowActions.CloseFormActions;
using Zenranix.Modeler.WebUI.MicroflowActions.DownloadFile;
using Zenranix.Modeler.WebUI.MicroflowActions.ShowHomePageActions;
using Zenranix.Modeler.WebUI.MicroflowActions.ShowMessageActions;
using Zenranix.Modeler.WebUI.MicroflowActions.ShowPageActions;
using Zenranix.Modeler.WebUI.MicroflowActions.ValidationFeedbackActions;
using Range = Zenranix.Modeler.Microflows.Actions.Range;
using RangeType = Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.RangeType;
using MultiplicityType = Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.MultiplicityType;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService
{
	internal static partial class MicroflowObjectsExtensions
	{
		/// <summary>
		/// Reads the ModelClassAttribute SdkName from each document's runtime type, counting
		/// documents without the attribute under "Unknown$Unknown". For example, two documents of
		/// one attributed type plus one unattributed document yield two callers with counts 2 and
		/// 1. Groups come out in the order each name first appears.
		/// </summary>
		public static IEnumerable<MxCaller> GetMxCallers(this IEnumerable<IDocument> documents)
		{
			return documents.Select(x => x.GetType().GetCustomAttribute<ModelClassAttribute>()?.SdkName ?? "Unknown$Unknown").ToList()
				.GroupBy(x => x).Select(x => new MxCaller(x.Key, x.Count())).ToList();
		}
		
		/// <summary>
		/// Fails only when CreateMxObject returns null, meaning the object's kind has no mapping at
		/// all. A factory that threw does not fail here: its failure is swapped for a placeholder,
		/// so the caller still gets a successful result.
		/// </summary>
		public static Result<MxObject> ConvertToMxObject(this IMicroflowObject mfObject)
		{
			var mxObject = CreateMxObject(mfObject);
			if (mxObject == null)
			{
				return Result.Failure<MxObject>("Unsupported microflow object");
			}
			
			// The failure message or exception inside mxObject is dropped at this point, so the
			// caller cannot tell a placeholder from a failed conversion.
			var model = mxObject.Value.Successful ? mxObject.Value.Value : new PlaceholderActivityModel();
			// The Id is written here for every returned model, including placeholders, so the
			// factories need not set it and any Id they set is overwritten.
			model.Id = mfObject.ID.ToString();
			return Result.Success(model);
		}

		/// <summary>
		/// The nullable result carries three outcomes: null for an object kind with no case, a
		/// failed Result when a factory throws, and a successful model otherwise.
		/// </summary>
		private static Result<MxObject>? CreateMxObject(IMicroflowObject mfObject)
		{
			try
			{
				switch (mfObject)
				{
					case StartEvent:
						return new StartEventModel();
					case EndEvent endEvent:
						return EndEventModel.Create(endEvent);
					case ErrorEvent:
						return new ErrorEventModel();
					case ContinueEvent:
						return new ContinueEventModel();
					case BreakEvent:
						return new BreakEventModel();
					case ExclusiveSplit exclusiveSplit:
						return ExclusiveSplitModel.Create(exclusiveSplit);
					case InheritanceSplit:
						return new InheritanceSplitModel();
					case ExclusiveMerge:
						return new ExclusiveMergeModel();
					case LoopedActivity loopedActivity:
						return LoopedActivityModel.Create(loopedActivity);
					// Action activities are dispatched a second time on their inner action. The
					// first matching case wins, so a type must stay above any base type it derives
					// from, or it would be caught by the base type's case.
					case ActionActivity actionActivity:
						switch (actionActivity.Action)
						{
							case CastAction castAction:
								return CastActionModel.Create(castAction);
							case CreateChangeAction createAction:
								return CreateObjectActionModel.Create(createAction);
							case ChangeAction changeAction:
								return ChangeObjectActionModel.Create(changeAction);
							case CommitAction commitAction:
								return CommitObjectActionModel.Create(commitAction);
							case DeleteAction deleteAction:
								return DeleteObjectActionModel.Create(deleteAction);
							// A retrieve action is split by the type of its source. A retrieve
							// whose source is neither a database nor an association source matches
							// neither guard and falls to the default placeholder.
							case RetrieveAction dbAction when dbAction.RetrieveSource is DatabaseRetrieveSource source:
								return RetrieveActionModel.Create(dbAction, source);
							case RetrieveAction associationAction when associationAction.RetrieveSource is AssociationRetrieveSource source:
								return RetrieveByAssociationActionModel.Create(associationAction, source);
							case RollbackAction rollbackAction:
								return RollbackActionModel.Create(rollbackAction);
							case AggregateAction aggregateAction:
								return AggregateListActionModel.Create(aggregateAction);
							case ChangeListAction listAction:
								return ChangeListActionModel.Create(listAction);
							case ListOperationAction listOperationAction:
								return ListOperationActionModel.Create(listOperationAction);
							case CreateListAction createListAction:
								return CreateListActionModel.Create(createListAction);
							case GenerateDocumentAction generateDocumentAction:
								return GenerateDocumentActionModel.Create(generateDocumentAction);
							case LogMessageAction logAction:
								return LogMessageActionModel.Create(logAction);
							case RestCallAction restCallAction:
								return RestCallActionModel.Create(restCallAction);
							case WebServiceCallAction webServiceAction:
								return WebServiceCallActionModel.Create(webServiceAction);
							case ExportAction exportAction:
								return ExportWithMappingActionModel.Create(exportAction);
							case ImportAction importAction:
								return ImportWithMappingActionModel.Create(importAction);
							case CloseFormAction closeFormAction:
								return CloseFormActionModel.Create(closeFormAction);
							case DownloadFileAction downloadFileAction:
								return DownloadFileActionModel.Create(downloadFileAction);
							case ShowHomePageAction homePageAction:
								return ShowHomePageActionModel.Create(homePageAction);
							case ShowMessageAction messageAction:
								return ShowMessageActionModel.Create(messageAction);
							case ShowPageAction pageAction:
								return ShowPageActionModel.Create(pageAction);
							case ValidationFeedbackAction validationFeedbackAction:
								return ValidationFeedbackActionModel.Create(validationFeedbackAction);
							case JavaActionCallAction javaActionCallAction:
								return JavaActionCallActionModel.Create(javaActionCallAction);
							case MicroflowCallAction microflowCallAction:
								return MicroflowCallActionModel.Create(microflowCallAction);
							case ChangeVariableAction changeVariableAction:
								return ChangeVariableActionModel.Create(changeVariableAction);
							case CreateVariableAction createVariableAction:
								return CreateVariableActionModel.Create(createVariableAction);
							// Any action type not listed becomes a placeholder, so an action
							// activity never produces null and never fails in ConvertToMxObject
							// for being unknown.
							default:
								return new PlaceholderActivityModel();
						}

					// Non-action object kinds without a case return null, which ConvertToMxObject
					// reports as "Unsupported microflow object".
					default:
						return null;
				}
			}
			catch (Exception ex)
			{
				// Exceptions from any factory are caught and turned into a failed Result, which
				// ConvertToMxObject then replaces with a placeholder.
				return Result.Failure<MxObject>(ex);
			}
		}

		/// <summary>
		/// Passes the parameter itself as the context, so object and list parameter types are
		/// resolved to their entity and classified by persistability. The result is null for an
		/// Empty type or an entity that cannot be resolved.
		/// </summary>
		public static MxType? GetMxType(this IMicroflowParameter parameter)
		{
			return parameter.Type.GetMxType(parameter);
		}
		
		/// <summary>
		/// Fails in two cases: the type has no mapping (null), or it maps to a service type outside
		/// supportedMxTypes. For example, an Integer type with supported set {String} maps to
		/// Number, which is absent, so it fails. The ArgumentException thrown for unlisted kinds is
		/// not caught here.
		/// </summary>
		public static Result<MxType> ConvertToMxType(this DataType dataType, IEnumerable<MxType> supportedMxTypes, IHasContext context)
		{
			var mxType = dataType.GetMxType(context);
			if (mxType == null || !supportedMxTypes.Contains(mxType.Value))
			{
				return Result.Failure<MxType>($"Unsupported DataType. {dataType}");
			}

			return Result.Success(mxType.Value);
		}

		/// <summary>
		/// Object and list types are only classified when a context is given. Without one, the kind
		/// alone decides, and any kind without a case below reaches the default and throws.
		/// </summary>
		private static MxType? GetMxType(this DataType dataType, IHasContext context = null)
		{
			var kind = dataType.Kind;

			if (dataType.IsObjectOrList && context != null)
			{
				var entity = context.GetProject().Resolve(dataType.EntityId);

				// An entity id that does not resolve yields null instead of a guess at
				// persistability.
				if (entity == null)
				{
					return null;
				}

				if (dataType.IsObject)
				{
					// For example, an object of a persistable entity becomes PE, and a list of a
					// non-persistable entity becomes NPEList.
					return entity.Persistable ? MxType.PE : MxType.NPE;
				}
				
				return entity.Persistable ? MxType.PEList : MxType.NPEList;
			}

			switch (kind)
			{
				case DataTypeKind.Binary:
					return MxType.Binary;
				case DataTypeKind.Boolean:
					return MxType.Boolean;
				case DataTypeKind.Enumeration:
					return MxType.Enumeration;
				// Decimal, Integer and Float all collapse to Number, so the original numeric kind
				// cannot be recovered. GetDataType maps Number back to Decimal.
				case DataTypeKind.Decimal:
					return MxType.Number;
				case DataTypeKind.Integer:
					return MxType.Number;
				case DataTypeKind.Float:
					return MxType.Number;
				case DataTypeKind.String:
					return MxType.String;
				case DataTypeKind.DateTime:
					return MxType.DateTime;
				case DataTypeKind.Void:
					return MxType.Void;
				// Empty is reported as "no type" (null), not as an error, so callers treat it like
				// an unresolved entity.
				case DataTypeKind.Empty:
					return null;
				default:
					throw new ArgumentException($"Unsupported DataType. {dataType}");
			}
		}

		/// <summary>
		/// The data type kinds that map to a service type (the reverse of GetMxType): a number
		/// stands for decimal, integer and float alike. Object and list types have none here.
		/// </summary>
		private static IEnumerable<DataTypeKind> GetDataTypeKinds(this MxType mxType)
		{
			switch (mxType)
			{
				case MxType.Binary:
					return new[] { DataTypeKind.Binary };
				case MxType.Boolean:
					return new[] { DataTypeKind.Boolean };
				case MxType.DateTime:
					return new[] { DataTypeKind.DateTime };
				case MxType.Enumeration:
					return new[] { DataTypeKind.Enumeration };
				case MxType.Number:
					return new[] { DataTypeKind.Decimal, DataTypeKind.Integer, DataTypeKind.Float };
				case MxType.String:
					return new[] { DataTypeKind.String };
				case MxType.Void:
					return new[] { DataTypeKind.Void };
				default:
					// Object and list service types get an empty set, but TypesIntersect handles
					// them before it ever reaches this lookup.
					return new DataTypeKind[0];
			}
		}

		/// <summary>
		/// This reverse mapping is lossy. Number becomes Decimal, Enumeration becomes
		/// AnyEnumeration, PE and NPE both become AnyObject, and both list types become AnyList. A
		/// round trip therefore turns Integer into Decimal and drops the entity.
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
		/// Returns false for any non-object type and for an object whose entity id does not
		/// resolve. The three sibling checks below follow the same pattern.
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
		
		/// <summary>
		/// When the entity cannot be resolved, both this check and IsPersistableObject return
		/// false, so an unresolved object matches neither persistence class.
		/// </summary>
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
		/// Unknown and Empty types never match. Each of the four entity-based service types is
		/// matched by persistability through the checks above. Every other service type matches
		/// when the data type's kind is in that service type's kind set.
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
			
			// For example, an Integer data type tested against Number checks {Decimal, Integer,
			// Float}, finds Integer, and returns true. Against String it returns false.
			return obleVioType.GetDataTypeKinds().Contains(dataType.Kind);
		}
		
		/// <summary>
		/// A constant range is First when it holds a single object and All otherwise. A custom
		/// range is Custom. Any other Range subtype, and a null range, reaches the throw.
		/// </summary>
		public static RangeType GetMxRange(this Range range)
		{
			if (range is ConstantRange constantRange && constantRange.SingleObject)
			{
				return RangeType.First;
			}

			if (range is ConstantRange { SingleObject: false })
			{
				return RangeType.All;
			}

			if (range is CustomRange)
			{
				return RangeType.Custom;
			}

			throw new InvalidOperationException($"Unsupported range: {range}");
		}
		
		/// <summary>
		/// This mapping and GetAggregateFunctionEnum below are inverses. A value added to one enum
		/// needs a case in both, or the conversion throws in that direction.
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
				default:
					throw new InvalidOperationException($"Unsupported aggregate function: {function}");
			}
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
				default:
					throw new InvalidOperationException($"Unsupported aggregate function: {function}");
			}
		}
		
		/// <summary>
		/// This mapping goes one way only. The source name CustomWithoutRollBack maps to
		/// CustomWithoutRollback, which differs only in the casing of "Back".
		/// </summary>
		public static MarsErrorHandlingType GetMarsErrorHandlingType(this ErrorHandlingType errorHandlingType)
		{
			switch (errorHandlingType)
			{
				case ErrorHandlingType.Continue:
					return MarsErrorHandlingType.Continue;
				case ErrorHandlingType.Custom:
					return MarsErrorHandlingType.Custom;
				case ErrorHandlingType.CustomWithoutRollBack:
					return MarsErrorHandlingType.CustomWithoutRollback;
				case ErrorHandlingType.Rollback:
					return MarsErrorHandlingType.Rollback;
				default:
					throw new InvalidOperationException($"Unsupported error handling type: {errorHandlingType}");
			}
		}
		
		/// <summary>
		/// This mapping and GetChangeListOperation below are exact inverses over the four list
		/// operations Add, Clear, Remove and Set.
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
				default:
					throw new InvalidOperationException($"Unsupported change list operation: {operation}");
			}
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
				default:
					throw new InvalidOperationException($"Unsupported change function type: {type}");
			}
		}
		
		/// <summary>
		/// This mapping and GetCommitEnum below map the three commit options one to one in each
		/// direction.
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
				default:
					throw new InvalidOperationException($"Unsupported commit option: {commit}");
			}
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
				default:
					throw new InvalidOperationException($"Unsupported commit option: {commit}");
			}
		}
		
		/// <summary>
		/// This mapping and GetLogLevel below map all six levels one to one. An unlisted value
		/// throws in either direction.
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
				default:
					throw new InvalidOperationException($"Unsupported log level type: {level}");
			}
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
				default:
					throw new InvalidOperationException($"Unsupported log level type: {level}");
			}
		}
		
		/// <summary>
		/// The result depends on both arguments. A reference set is ManyToMany whatever the owner.
		/// A reference is OneToMany with the Default owner and OneToOne when both sides own it.
		/// Every other combination throws, with a message that names only the association type and
		/// not the owner.
		/// </summary>
		public static MultiplicityType GetMultiplicityType(this AssociationType associationType, AssociationOwner owner)
		{
			switch (associationType)
			{
				case AssociationType.ReferenceSet:
					return MultiplicityType.ManyToMany;
				case AssociationType.Reference:
					
					if (owner == AssociationOwner.Default)
					{
						return MultiplicityType.OneToMany;
					}
					
					if (owner == AssociationOwner.Both)
					{
						return MultiplicityType.OneToOne;
					}
					// A reference with an owner other than Default or Both leaves the switch and
					// reaches the throw below.
					break;
			}
			
			throw new InvalidOperationException($"Unsupported association type: {associationType}");
		}

		/// <summary>
		/// This mapping and GetShowMessageType below map Error, Warning and Information one to one.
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
				default:
					throw new InvalidOperationException($"Unsupported message type: {messageType}");
			}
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
				default:
					throw new InvalidOperationException($"Unsupported message type: {messageType}");
			}
		}

		/// <summary>
		/// The result depends only on the condition's runtime type. Any other SplitCondition
		/// subtype, and a null condition, reaches the default and throws.
		/// </summary>
		public static SplitConditionType GetSplitConditionType(this SplitCondition splitCondition)
		{
			switch (splitCondition)
			{
				case RuleSplitCondition _:
					return SplitConditionType.Rule;
				case ExpressionSplitCondition _:
					return SplitConditionType.Expression;
				default:
					throw new InvalidOperationException($"Unsupported split condition type: {splitCondition}");
			}
		}
	}
}
