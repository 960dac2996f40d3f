/*
 * Converts microflow elements from the modeler into small models that can be serialized and
 * compared. Each model keeps its ActivityType and, where the element has them, the mapped error
 * handling type and a few type facts. Every Create factory in this file returns a
 * Result<MxObject>. The factories that check types stop on an unknown data type. They then pass
 * the data type and a per-class allowed set of MxType values to ConvertToMxType and return its
 * error message unchanged if it fails. Enum properties are written as names by Newtonsoft's
 * StringEnumConverter. Models with stored properties compare ActivityType plus each property and
 * feed those properties as ints to a base GetHashCode helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DocumentTemplates.GenerateDocumentAction;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.JavaActions.CallActions;
using Zenranix.Modeler.ObleVio.MarsService.Model.Actions;
using Zenranix.Modeler.ObleVio.MarsService.Model.Types;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.MicroflowActions.DownloadFile;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using MicroflowAction = Zenranix.Modeler.Microflows.Actions.MicroflowAction;
using EndEvent = Zenranix.Modeler.Microflows.EndEvent;
using Zenranix.Modeler.Microflows;
using Zenranix.Common;

namespace Zenranix.Modeler.ObleVio.MarsService.Model.Actions
{
    #region activities

    /// <summary>
    /// Model of a create-variable action, holding the variable's MxType and the mapped error
    /// handling type. VariableType starts as String, so an object made by the parameterless
    /// constructor, or read from JSON that omits the field, still has a value.
    /// </summary>
    public class CreateVariableActionModel : MxObject<CreateVariableActionModel>
    {
        /// <summary>
        /// StringEnumConverter reads and writes the enum by member name instead of its numeric
        /// value, so reordering the enum leaves the JSON the same.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public MxType VariableType { get; set; } = MxType.String;
        [JsonConverter(typeof(StringEnumConverter))]
        public MarsErrorHandlingType ErrorHandlingType { get; set; }

        /// <summary>
        /// Leaves both properties at their initial values, String and the default of
        /// MarsErrorHandlingType, for Newtonsoft.Json or other callers to fill through the setters.
        /// </summary>
        public CreateVariableActionModel()
        {
        }

        public CreateVariableActionModel(MxType variableType, MarsErrorHandlingType errorHandlingType)
        {
            this.VariableType = variableType;
            this.ErrorHandlingType = errorHandlingType;
        }

        /// <summary>
        /// Null gives false and the same instance gives true before any field is read. Otherwise
        /// two separate instances are equal only when ActivityType, VariableType and
        /// ErrorHandlingType all match.
        /// </summary>
        public override bool Equals(CreateVariableActionModel other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return this.ActivityType == other.ActivityType
                && this.VariableType == other.VariableType
                && this.ErrorHandlingType == other.ErrorHandlingType;
        }

        /// <summary>
        /// Passes the two enum values as ints to the base helper. ActivityType is left out, but
        /// Equals checks every value passed here, so equal objects still get equal hashes.
        /// </summary>
        public override int GetHashCode()
        {
            return this.GetHashCode(
                (int)this.VariableType,
                (int)this.ErrorHandlingType);
        }

        /// <summary>
        /// The allowed conversion targets for a created variable are scalar types only; no object
        /// or list kind is in this set.
        /// </summary>
        private static readonly IEnumerable<MxType> supportedObjectTypes = new [] {
            MxType.Boolean, MxType.DateTime, MxType.Number, MxType.Enumeration, MxType.String
        };

        /// <summary>
        /// The checks stop at the first failure. An Unknown data type returns "variable data type
        /// is unknown" without calling ConvertToMxType, and a failed conversion returns the
        /// converter's own message. Only after both checks pass is the error handling type mapped
        /// and the model built.
        /// </summary>
        public static Result<MxObject> Create(Zenranix.Modeler.Microflows.Actions.CreateVariableAction createVariableAction)
        {
            if (createVariableAction.VariableDataType == DataType.Unknown)
            {
                return Result.Failure<MxObject>("variable data type is unknown");
            }

            // The action itself is passed along with the allowed set, and ConvertToMxType decides
            // whether the data type maps into that set.
            var mxTypeConversionResult = createVariableAction.VariableDataType.ConvertToMxType(
                supportedObjectTypes, createVariableAction);
            if (mxTypeConversionResult.Failed)
            {
                return Result.Failure<MxObject>(mxTypeConversionResult.ErrorMessage);
            }

            // This runs only on the success path, so a type failure returns before the error
            // handling type is mapped.
            var errorType = createVariableAction.ErrorHandlingType.GetMarsErrorHandlingType();

            return Result.Success<MxObject>(new CreateVariableActionModel(mxTypeConversionResult.Value, errorType));
        }

        public override ActivityType ActivityType { get; } = ActivityType.CreateVariableAction;
    }

    /// <summary>
    /// Model of a delete action, holding the MxType of the deleted variable, the refresh-in-client
    /// flag and the mapped error handling type. ObjectType starts as PE.
    /// </summary>
    public class DeleteObjectActionModel : MxObject<DeleteObjectActionModel>
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public MxType ObjectType { get; set; } = MxType.PE;

        public DeleteObjectActionModel()
        {
        }

        public DeleteObjectActionModel(bool refreshInClient, MxType objectType, MarsErrorHandlingType errorHandlingType)
        {
            this.RefreshInClient = refreshInClient;
            this.ObjectType = objectType;
            this.ErrorHandlingType = errorHandlingType;
        }

        public bool RefreshInClient { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public MarsErrorHandlingType ErrorHandlingType { get; set; }

        public override bool Equals(DeleteObjectActionModel other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // All four values must match, including the flag, so the same delete with and without
            // a client refresh gives two different models.
            return this.ActivityType == other.ActivityType
                && this.RefreshInClient == other.RefreshInClient
                && this.ObjectType == other.ObjectType
                && this.ErrorHandlingType == other.ErrorHandlingType;
        }

        /// <summary>
        /// The bool adds its own hash next to the two enum ints: 1 for true and 0 for false.
        /// </summary>
        public override int GetHashCode()
        {
            return this.GetHashCode(
                this.RefreshInClient.GetHashCode(),
                (int)this.ObjectType,
                (int)this.ErrorHandlingType);
        }

        /// <summary>
        /// The allowed targets for a deleted variable are the object and list kinds NPE, PE,
        /// NPEList and PEList; no scalar type is in this set.
        /// </summary>
        private static IEnumerable<MxType> supportedObjectTypes = new [] {
            MxType.NPE, MxType.PE, MxType.NPEList, MxType.PEList
        };

        /// <summary>
        /// The action does not carry the data type itself. It is looked up from the action by the
        /// name of the variable being deleted, then checked for Unknown and converted as in the
        /// other factories. RefreshInClient is copied over unchanged.
        /// </summary>
        public static Result<MxObject> Create(Zenranix.Modeler.Microflows.Actions.DeleteAction deleteAction)
        {
            var variableType = deleteAction.GetVariableType(deleteAction.DeleteVariableName);
            if (variableType == DataType.Unknown)
            {
                return Result.Failure<MxObject>("variable data type is unknown");
            }

            var mxTypeConversionResult = variableType.ConvertToMxType(supportedObjectTypes, deleteAction);
            if (mxTypeConversionResult.Failed)
            {
                return Result.Failure<MxObject>(mxTypeConversionResult.ErrorMessage);
            }

            var errorHandlingType = deleteAction.ErrorHandlingType.GetMarsErrorHandlingType();

            return Result.Success<MxObject>(new DeleteObjectActionModel(deleteAction.RefreshInClient, mxTypeConversionResult.Value, errorHandlingType));
        }

        public override ActivityType ActivityType { get; } = ActivityType.DeleteObjectAction;
    }
    
    /// <summary>
    /// Model of a download-file action that holds only the show-in-browser flag and the mapped
    /// error handling type; no data type is checked.
    /// </summary>
    public class DownloadFileActionModel : MxObject<DownloadFileActionModel>
    {

        public DownloadFileActionModel()
        {
        }

        public DownloadFileActionModel(bool showFileInBrowser, MarsErrorHandlingType errorHandlingType)
        {
            this.ShowFileInBrowser = showFileInBrowser;
            this.ErrorHandlingType = errorHandlingType;
        }
        
        public bool ShowFileInBrowser { get; set; }
        
        [JsonConverter(typeof(StringEnumConverter))]
        public MarsErrorHandlingType ErrorHandlingType { get; set; }
        
        public override bool Equals(DownloadFileActionModel other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // For example, two separate instances that both have ShowFileInBrowser true and the
            // same error handling type are equal.
            return this.ActivityType == other.ActivityType
                   && this.ShowFileInBrowser == other.ShowFileInBrowser
                   && this.ErrorHandlingType == other.ErrorHandlingType;
        }
        
        public override int GetHashCode()
        {
            return this.GetHashCode(
                this.ShowFileInBrowser.GetHashCode(),
                (int)this.ErrorHandlingType);
        }

        /// <summary>
        /// There is no failure path. The flag is copied and the error handling type mapped, so the
        /// Result is always a success.
        /// </summary>
        public static Result<MxObject> Create(DownloadFileAction downloadFileAction)
        {
            var errorType = downloadFileAction.ErrorHandlingType.GetMarsErrorHandlingType();

            return Result.Success<MxObject>(new DownloadFileActionModel(downloadFileAction.ShowFileInBrowser, errorType));
        }

        public override ActivityType ActivityType { get; } = ActivityType.DownloadFileAction;
    }
    
    /// <summary>
    /// Model of an end event, holding the MxType it returns; ReturnType starts as String.
    /// </summary>
    public class EndEventModel : MxObject<EndEventModel>
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public MxType ReturnType { get; set; } = MxType.String;

        public EndEventModel()
        {
        }

        public EndEventModel(MxType returnType)
        {
            this.ReturnType = returnType;
        }

        public override bool Equals(EndEventModel other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return this.ActivityType == other.ActivityType
                && this.ReturnType == other.ReturnType;
        }

        public override int GetHashCode()
        {
            return this.GetHashCode((int)this.ReturnType
            );
        }

        /// <summary>
        /// The widest allowed set in this file. Every other allowed set here is a subset of it, and
        /// only this one includes Binary.
        /// </summary>
        private static readonly IEnumerable<MxType> supportedObjectTypes = new[]
        {
            MxType.Binary, MxType.Boolean, MxType.DateTime, MxType.Enumeration, MxType.NPE, MxType.NPEList, MxType.Number, MxType.PE, MxType.PEList, MxType.String, MxType.Void
        };

        /// <summary>
        /// The type checked is the return type of the microflow the end event belongs to, reached
        /// through GetMicroflow, and not a property of the event. An Unknown type gives "return
        /// data type is unknown" before any conversion is tried.
        /// </summary>
        public static Result<MxObject> Create(EndEvent endEvent)
        {
            var returnType = endEvent.GetMicroflow().ReturnType;
            if (returnType == DataType.Unknown)
            {
                return Result.Failure<MxObject>("return data type is unknown");
            }

            var mxTypeConversionResult = returnType.ConvertToMxType(supportedObjectTypes, endEvent);
            if (mxTypeConversionResult.Failed)
            {
                return Result.Failure<MxObject>(mxTypeConversionResult.ErrorMessage);
            }

            return Result.Success<MxObject>(new EndEventModel(mxTypeConversionResult.Value));
        }

        public override ActivityType ActivityType { get; } = ActivityType.EndEvent;
    }

    /// <summary>
    /// Carries nothing but its ActivityType. It has no Equals or GetHashCode override of its own,
    /// so both come from MxObject.
    /// </summary>
    public class EndLoopedActivityModel : MxObject<EndLoopedActivityModel>
    {
        public EndLoopedActivityModel()
        {
        }

        public override ActivityType ActivityType { get; } = ActivityType.EndLoopedActivity;
    }

    /// <summary>
    /// Model of an exclusive split, holding the mapped split condition kind and error handling
    /// type.
    /// </summary>
    public class ExclusiveSplitModel : MxObject<ExclusiveSplitModel>
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public SplitConditionType SplitCondition { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public MarsErrorHandlingType ErrorHandlingType { get; set; }

        public ExclusiveSplitModel()
        {
        }

        public ExclusiveSplitModel(SplitConditionType splitConditionType, MarsErrorHandlingType errorHandlingType)
        {
            this.SplitCondition = splitConditionType;
            this.ErrorHandlingType = errorHandlingType;
        }

        public override bool Equals(ExclusiveSplitModel other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return this.ActivityType == other.ActivityType
                && this.SplitCondition == other.SplitCondition
                && this.ErrorHandlingType == other.ErrorHandlingType;
        }

        public override int GetHashCode()
        {
            return this.GetHashCode((int)this.SplitCondition, (int)this.ErrorHandlingType
            );
        }

        public override ActivityType ActivityType { get; } = ActivityType.ExclusiveSplit;

        /// <summary>
        /// The condition's data type is only validated, through its Kind rather than a comparison
        /// with DataType.Unknown, and is not stored in the model. Once it is known, the split
        /// condition and the error handling type are mapped and the factory succeeds.
        /// </summary>
        public static Result<MxObject> Create(ExclusiveSplit exclusiveSplit)
        {
            if (exclusiveSplit.ConditionType.Kind == DataTypeKind.Unknown)
            {
                return Result.Failure<MxObject>("condition type is unknown");
            }

            var splitConditionType = exclusiveSplit.SplitCondition.GetSplitConditionType();

            var errorType = exclusiveSplit.ErrorHandlingType.GetMarsErrorHandlingType();

            return Result.Success<MxObject>(new ExclusiveSplitModel(splitConditionType, errorType));
        }
    }

    /// <summary>
    /// Like the end-of-loop model, this holds only its ActivityType and uses the base equality and
    /// hashing.
    /// </summary>
    public class ExclusiveMergeModel : MxObject<ExclusiveMergeModel>
    {
        public ExclusiveMergeModel()
        {
        }

        public override ActivityType ActivityType { get; } = ActivityType.ExclusiveMerge;
    }

    /// <summary>
    /// Model of an export-with-mapping action that holds only the mapped error handling type.
    /// </summary>
    public class ExportWithMappingActionModel : MxObject<ExportWithMappingActionModel>
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public MarsErrorHandlingType ErrorHandlingType { get; set; }

        public ExportWithMappingActionModel()
        {
        }

        public ExportWithMappingActionModel(MarsErrorHandlingType errorHandlingType)
        {
            this.ErrorHandlingType = errorHandlingType;
        }

        public override bool Equals(ExportWithMappingActionModel? other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return this.ActivityType == other.ActivityType
                && this.ErrorHandlingType == other.ErrorHandlingType;
        }
        
        /// <summary>
        /// Unlike the create-variable, delete and download models, this hash also includes
        /// ActivityType as an int. Equals compares ActivityType too, so equal objects still hash
        /// alike.
        /// </summary>
        public override int GetHashCode()
        {
            return this.GetHashCode(
                (int)this.ActivityType,
                (int)this.ErrorHandlingType);
        }

        public override ActivityType ActivityType { get; } = ActivityType.ExportWithMappingAction;

        /// <summary>
        /// Always succeeds; nothing is validated and only the error handling type is mapped.
        /// </summary>
        public static Result<MxObject> Create(ExportAction exportAction)
        {
            return Result.Success<MxObject>(new ExportWithMappingActionModel(exportAction.ErrorHandlingType.GetMarsErrorHandlingType()));
        }
    }

    /// <summary>
    /// Same shape as the export model: only ActivityType and the error handling type take part in
    /// equality and hashing, and Create always succeeds.
    /// </summary>
    public class GenerateDocumentActionModel : MxObject<GenerateDocumentActionModel>
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public MarsErrorHandlingType ErrorHandlingType { get; set; }

        public GenerateDocumentActionModel()
        {
        }

        public GenerateDocumentActionModel(MarsErrorHandlingType errorHandlingType)
        {
            this.ErrorHandlingType = errorHandlingType;
        }

        public override bool Equals(GenerateDocumentActionModel? other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return this.ActivityType == other.ActivityType
                   && this.ErrorHandlingType == other.ErrorHandlingType;
        }
        
        public override int GetHashCode()
        {
            return this.GetHashCode(
                (int)this.ActivityType,
                (int)this.ErrorHandlingType);
        }

        public override ActivityType ActivityType { get; } = ActivityType.GenerateDocumentAction;

        /// <summary>
        /// Reads nothing from the action except its error handling type.
        /// </summary>
        public static Result<MxObject> Create(GenerateDocumentAction generateDocumentAction)
        {
            return Result.Success<MxObject>(new GenerateDocumentActionModel(generateDocumentAction.ErrorHandlingType.GetMarsErrorHandlingType()));
        }
    }

    /// <summary>
    /// Same shape as the export model, but for import with mapping; only the error handling type is
    /// stored.
    /// </summary>
    public class ImportWithMappingActionModel : MxObject<ImportWithMappingActionModel>
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public MarsErrorHandlingType ErrorHandlingType { get; set; }

        public ImportWithMappingActionModel()
        {
        }

        public ImportWithMappingActionModel(MarsErrorHandlingType errorHandlingType)
        {
            this.ErrorHandlingType = errorHandlingType;
        }

        public override bool Equals(ImportWithMappingActionModel? other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return this.ActivityType == other.ActivityType
                   && this.ErrorHandlingType == other.ErrorHandlingType;
        }
        
        public override int GetHashCode()
        {
            return this.GetHashCode(
                (int)this.ActivityType,
                (int)this.ErrorHandlingType);
        }

        public override ActivityType ActivityType { get; } = ActivityType.ImportWithMappingAction;

        /// <summary>
        /// Always succeeds, with the error handling type mapped directly into the constructor.
        /// </summary>
        public static Result<MxObject> Create(ImportAction importAction)
        {
            return Result.Success<MxObject>(new ImportWithMappingActionModel(importAction.ErrorHandlingType.GetMarsErrorHandlingType()));
        }
    }

    /// <summary>
    /// Holds only its ActivityType and uses the base equality and hashing.
    /// </summary>
    public class InheritanceSplitModel : MxObject<InheritanceSplitModel>
    {
        public InheritanceSplitModel()
        {
        }

        public override ActivityType ActivityType { get; } = ActivityType.InheritanceSplit;
    }
    
    /// <summary>
    /// Model of a Java action call, holding the MxType the call returns and the mapped error
    /// handling type; ReturnType starts as String.
    /// </summary>
    public class JavaActionCallActionModel : MxObject<JavaActionCallActionModel>
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public MxType ReturnType { get; set; } = MxType.String;
        [JsonConverter(typeof(StringEnumConverter))]
        public MarsErrorHandlingType ErrorHandlingType { get; set; }

        public JavaActionCallActionModel()
        {
        }

        public JavaActionCallActionModel(MxType returnType, MarsErrorHandlingType errorHandlingType)
        {
            this.ReturnType = returnType;
            this.ErrorHandlingType = errorHandlingType;
        }

        public override bool Equals(JavaActionCallActionModel other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return this.ActivityType == other.ActivityType
                   && this.ReturnType == other.ReturnType
                   && this.ErrorHandlingType == other.ErrorHandlingType;
        }

        public override int GetHashCode()
        {
            return this.GetHashCode(
                (int)this.ReturnType,
                (int)this.ErrorHandlingType);
        }

        /// <summary>
        /// The end-event set without Binary. Void is included, together with the object, list and
        /// scalar kinds.
        /// </summary>
        private static readonly IEnumerable<MxType> supportedObjectTypes = new[]
        {
            MxType.Boolean, MxType.DateTime, MxType.Enumeration, MxType.NPE, MxType.NPEList, MxType.Number, MxType.PE, MxType.PEList, MxType.String, MxType.Void
        };
        
        /// <summary>
        /// There are three checks in order. A null Action fails with "java action is unknown"
        /// before ReturnType is read. An unknown return type fails through IsUnknown. A failed
        /// conversion returns the converter's message. Only then is the error handling type mapped.
        /// </summary>
        public static Result<MxObject> Create(JavaActionCallAction javaActionCallAction)
        {
            if (javaActionCallAction.Action is null)
            {
                return Result.Failure<MxObject>("java action is unknown");
            }

            var returnType = javaActionCallAction.ReturnType;
            if (returnType.IsUnknown)
            {
                return Result.Failure<MxObject>("java action return type is unknown");
            }

            var mxTypeConversionResult = returnType.ConvertToMxType(supportedObjectTypes, javaActionCallAction);
            if (mxTypeConversionResult.Failed)
            {
                return Result.Failure<MxObject>(mxTypeConversionResult.ErrorMessage);
            }
            
            var errorType = javaActionCallAction.ErrorHandlingType.GetMarsErrorHandlingType();

            return Result.Success<MxObject>(new JavaActionCallActionModel(mxTypeConversionResult.Value, errorType));
        }
        
        public override ActivityType ActivityType { get; } = ActivityType.JavaActionCallAction;
    }
    
    /// <summary>
    /// Model of a list operation, holding which operation it is, the MxType of the input list and
    /// the error handling type. The defaults are Head and PEList.
    /// </summary>
    public class ListOperationActionModel : MxObject<ListOperationActionModel>
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public ListOperationType Operation { get; set; } = ListOperationType.Head;
        [JsonConverter(typeof(StringEnumConverter))]
        public MxType ObjectType { get; set; } = MxType.PEList;
        [JsonConverter(typeof(StringEnumConverter))]
        public MarsErrorHandlingType ErrorHandlingType { get; set; }
        
        public ListOperationActionModel()
        {
        }

        /// <summary>
        /// The parameter order (object type, error handling, operation) differs from the property
        /// order, so callers pass the operation last.
        /// </summary>
        public ListOperationActionModel(MxType objectType, MarsErrorHandlingType errorHandlingType, ListOperationType listOperationType)
        {
            this.ObjectType = objectType;
            this.ErrorHandlingType = errorHandlingType;
            this.Operation = listOperationType;
        }
        
        public override bool Equals(ListOperationActionModel other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return this.ActivityType == other.ActivityType
                && this.Operation == other.Operation
                && this.ObjectType == other.ObjectType
                && this.ErrorHandlingType == other.ErrorHandlingType;
        }

        public override int GetHashCode()
        {
            return this.GetHashCode(
                (int)this.Operation,
                (int)this.ObjectType,
                (int)this.ErrorHandlingType);
        }
        
        /// <summary>
        /// Only the two list kinds are allowed, because the operation's input must be a list.
        /// </summary>
        private static readonly IEnumerable<MxType> supportedObjectTypes = new[]
        {
            MxType.NPEList, MxType.PEList
        };

        /// <summary>
        /// Operation is checked for null first because both later steps read it. The input list
        /// type comes from the operation through GetListType. It is checked for Unknown and
        /// converted against the list-only set. The error handling type and then the operation kind
        /// are mapped only after these checks pass.
        /// </summary>
        public static Result<MxObject> Create(Zenranix.Modeler.Microflows.Actions.ListOperationAction listOperationAction)
        {
            if (listOperationAction.Operation is null)
            {
                return Result.Failure<MxObject>("operation is null");
            }
            
            var operationInputListType = listOperationAction.Operation.GetListType();
            if (operationInputListType == DataType.Unknown)
            {
                return Result.Failure<MxObject>("operation input data type is unknown");
            }

            var mxTypeConversionResult = operationInputListType.ConvertToMxType(supportedObjectTypes, listOperationAction);
            if (mxTypeConversionResult.Failed)
            {
                return Result.Failure<MxObject>(mxTypeConversionResult.ErrorMessage);
            }
            
            var errorType = listOperationAction.ErrorHandlingType.GetMarsErrorHandlingType();
            
            var listOperationType = ConvertToMarsListOperationType(listOperationAction.Operation);
            
            return Result.Success<MxObject>(new ListOperationActionModel(mxTypeConversionResult.Value, errorType, listOperationType));
        }
        
        /// <summary>
        /// Maps each listed ListOperation subclass to the enum member of the same name; for
        /// example, a Tail operation gives ListOperationType.Tail. Any other subclass falls to
        /// Head, which is also the property's default, so in the model such an operation looks the
        /// same as a real Head.
        /// </summary>
        private static ListOperationType ConvertToMarsListOperationType(Zenranix.Modeler.Microflows.Actions.ListOperation listOperation)
        {
            return listOperation switch
                       { 
                           Zenranix.Modeler.Microflows.Actions.Union union => ListOperationType.Union,
                           Zenranix.Modeler.Microflows.Actions.Filter filter => ListOperationType.Filter,
                           Zenranix.Modeler.Microflows.Actions.Head head => ListOperationType.Head,
                           Zenranix.Modeler.Microflows.Actions.Intersect intersect => ListOperationType.Intersect,
                           Zenranix.Modeler.Microflows.Actions.Subtract substract => ListOperationType.Subtract,
                           Zenranix.Modeler.Microflows.Actions.Tail tail => ListOperationType.Tail,
                           Zenranix.Modeler.Microflows.Actions.Contains contains => ListOperationType.Contains,
                           Zenranix.Modeler.Microflows.Actions.Equals equals => ListOperationType.Equals,
                           Zenranix.Modeler.Microflows.Actions.Find find => ListOperationType.Find,
                           Zenranix.Modeler.Microflows.Actions.Sort sort => ListOperationType.Sort,
                           _ => ListOperationType.Head
                       };
        }
        
        public override ActivityType ActivityType { get; } = ActivityType.ListOperationAction;
    }

    /// <summary>
    /// Model of a log message action, holding the mapped log level and error handling type; Level
    /// starts as Info.
    /// </summary>
    public class LogMessageActionModel : MxObject<LogMessageActionModel>
    {
        [UsedImplicitly]
        [JsonConverter(typeof(StringEnumConverter))]
        public LogLevelType Level { get; set; } = LogLevelType.Info;
        [JsonConverter(typeof(StringEnumConverter))]
        public MarsErrorHandlingType ErrorHandlingType { get; set; }

        public LogMessageActionModel()
        {
        }

        public LogMessageActionModel(LogLevelType logLevelType, MarsErrorHandlingType errorHandlingType)
        {
            this.Level = logLevelType;
            this.ErrorHandlingType = errorHandlingType;
        }

        public override bool Equals(LogMessageActionModel other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return this.ActivityType == other.ActivityType
                && this.Level == other.Level
                && this.ErrorHandlingType == other.ErrorHandlingType;
        }

        public override int GetHashCode()
        {
            return this.GetHashCode((int)this.Level, (int)this.ErrorHandlingType);
        }

        /// <summary>
        /// There is no failure path. The level and the error handling type are each mapped by their
        /// own extension method, and the model is always returned as a success.
        /// </summary>
        public static Result<MxObject> Create(Zenranix.Modeler.Microflows.Actions.LogMessageAction logMessageAction)
        {
            var logLevel = logMessageAction.Level.GetLogLevelType();
            var errorType = logMessageAction.ErrorHandlingType.GetMarsErrorHandlingType();

            return Result.Success<MxObject>(new LogMessageActionModel(logLevel, errorType));
        }

        public override ActivityType ActivityType { get; } = ActivityType.LogMessageAction;
    }

    /// <summary>
    /// Model of a loop that holds only the mapped error handling type.
    /// </summary>
    public class LoopedActivityModel : MxObject<LoopedActivityModel>
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public MarsErrorHandlingType ErrorHandlingType { get; set; }

        public LoopedActivityModel()
        {
        }

        public LoopedActivityModel(MarsErrorHandlingType errorHandlingType)
        {
            this.ErrorHandlingType = errorHandlingType;
        }

        public override bool Equals(LoopedActivityModel other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return this.ActivityType == other.ActivityType
                   && this.ErrorHandlingType == other.ErrorHandlingType;
        }
        
        public override int GetHashCode()
        {
            return this.GetHashCode(
                (int)this.ActivityType,
                (int)this.ErrorHandlingType);
        }

        public override ActivityType ActivityType { get; } = ActivityType.LoopedActivity;

        /// <summary>
        /// Always succeeds; only the loop's error handling type is read.
        /// </summary>
        public static Result<MxObject> Create(LoopedActivity loopedActivity)
        {
            return Result.Success<MxObject>(new LoopedActivityModel(loopedActivity.ErrorHandlingType.GetMarsErrorHandlingType()));
        }
    }

    /// <summary>
    /// Holds only its ActivityType and uses the base equality and hashing.
    /// </summary>
    public class ErrorEventModel : MxObject<ErrorEventModel>
    {
        public ErrorEventModel()
        {
        }
        
        public override ActivityType ActivityType { get; } = ActivityType.ErrorEvent;
    }
    
    /// <summary>
    /// Holds only its ActivityType and uses the base equality and hashing.
    /// </summary>
    public class PlaceholderActivityModel : MxObject<PlaceholderActivityModel>
    {
        public PlaceholderActivityModel()
        {
        }

        /// <summary>
        /// This expression body returns the value on each read instead of storing it like the other
        /// models' ActivityType; the value is the same either way.
        /// </summary>
        public override ActivityType ActivityType => ActivityType.PlaceholderActivity;
    }

    #endregion
}
