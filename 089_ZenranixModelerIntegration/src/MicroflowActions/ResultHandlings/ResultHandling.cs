/*
 * Holds how a microflow action treats the value it gets back: whether that value is stored in a
 * variable, under which name, and which import mapping call, if any, turns the response into
 * objects. The three stored settings sit in UndoAware wrappers bound to this object. The
 * ResultHandlingConfig is taken from the container when the object is built and decides whether
 * the result is a primitive value. GetReturnType combines all of these into one data type. The
 * check, rename, usage and menu methods pass their work on to the import mapping call whenever one
 * is set.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.MicroflowActions.CallWebserviceAction;
using Zenranix.Modeler.Integration.ImportMappings;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.Utility.Gui;

namespace Zenranix.Modeler.Integration.MicroflowActions.ResultHandlings
{
    /// <summary>
    /// The old qualified name lets models saved under Microflows$ImportXmlResultHandling load as
    /// this class.
    /// </summary>
    [ModelClassAttribute("Microflows", "ResultHandling", OldQualifiedNames = new string[] { "Microflows$ImportXmlResultHandling" })]
    public class ResultHandling: DocumentObject<IResultHandlingContainer>, IHasTasks
    {
        private readonly UndoAware<ImportMappingCall> _importMappingCall;
        private readonly UndoAware<string> _resultVariableName;
        private readonly UndoAware<bool> _storeInVariable;
        // Read once from the container in the constructor and never replaced; GetReturnType and
        // GetPrimitiveReturnType depend on it.
        private readonly ResultHandlingConfig config;

        public ResultHandling(IResultHandlingContainer container) : base(container)
        {
            config = container.ResultHandlingConfig;
            // Defaults are no mapping call, not stored and an empty name; Check compares the name
            // against "", so it starts empty rather than null.
            _importMappingCall = new UndoAware<ImportMappingCall>(this, null);
            _storeInVariable = new UndoAware<bool>(this, false);
            _resultVariableName = new UndoAware<string>(this, "");
        }
        
        #region Storables
        [ModelProperty("ImportMappingCall", RetentionType.Required)]
        public ImportMappingCall ImportMappingCall
        {
            get { return _importMappingCall.Value; }
            set { _importMappingCall.Value = value; }
        }

        [ModelProperty("Bind", RetentionType.Required)]
        public bool StoreInVariable
        {
            get { return _storeInVariable.Value; }
            // The setter is protected, so outside code goes through SetStoreInVariable, which
            // keeps the flag and the name consistent.
            protected set { _storeInVariable.Value = value; }
        }

        [ModelProperty("ResultVariableName", RetentionType.Required)]
        public string ResultVariableName
        {
            get { return _resultVariableName.Value; }
            protected set { _resultVariableName.Value = value; }
        }

        // Marked Ignored, so the type is derived each time from VariableDataType rather than kept
        // as stored state.
        [ModelProperty("ResultType", RetentionType.Ignored)]
        public DataType RuntimeDataType
        {
            get { return VariableDataType; }
        }

        #endregion

        public DataType VariableDataType
        {
            get { return StoreInVariable ? GetReturnType() : DataType.Void; }
        }

        public ResultHandlingConfig Config
        {
            get { return config; }
        }


        // Turning storage off also clears the name, so no stale name is kept; for example
        // SetStoreInVariable(false, "Response") stores "".
        public void SetStoreInVariable(bool storeInVariable, string resultVariableName)
        {
            StoreInVariable = storeInVariable;
            ResultVariableName = storeInVariable ? resultVariableName : "";
        }

        public DataType? GetPrimitiveReturnType()
        {
            return config.GetPrimitiveReturnType();
        }

        private DataType  GetReturnType()
        {
            return GetReturnType(StoreInVariable, Config, ImportMappingCall);
        }

        // Static so the form part can compute the type from unsaved edits. A primitive type from
        // the config takes precedence over any mapping: if storing is on and the config gives
        // String, the result is String even when a mapping call is set. A mapping call whose
        // MappingId is null counts as no mapping and gives Void.
        public static DataType GetReturnType(bool storeInVariable, ResultHandlingConfig config, ImportMappingCall importMappingCall)
        {
            if(!storeInVariable)
            {
                return DataType.Void;
            }

            DataType? returnType2 = config.GetPrimitiveReturnType();

            if(returnType2.HasValue)
            {
                return returnType2.Value;
            }

            if(importMappingCall == null || importMappingCall.MappingId == null)
            {
                return DataType.Void;
            }

            return importMappingCall.GetReturnType();
        }

        public void RegisterGotoContextMenuItems(TaskRegistry gotoMappingRegistry)
        {
            // The "response" go-to entry is added only when a mapping is actually chosen, not
            // merely when an empty call exists.
            if (ImportMappingCall != null && ImportMappingCall.MappingId != null)
            {
                CallWebServiceAction.RegisterOpenMappingItem(gotoMappingRegistry, ImportMappingCall.Mapping, "response");
            }
        }

        public void RenameVariable(string oldName, string newName)
        {
            if(ImportMappingCall != null)
                ImportMappingCall.RenameVariable(oldName, newName);
        }

        public void GetUsedVariables(List<string> result)
        {
            if (ImportMappingCall != null)
            {
                ImportMappingCall.CollectUsedVariables(result);
            }
        }

        public void CollectUsages(Usages usages)
        {
            if (ImportMappingCall != null)
            {
                ImportMappingCall.CollectUsages(usages);
            }
        }

        // Each rule adds its own error, so several can be reported together. For example, storing
        // with no primitive type and no mapping gives the Void error. A call whose MappingId is
        // null still triggers the "not allowed" error, because that test only checks the call for
        // null. The "not specified" error, by contrast, also requires the id.
        public void Check(Problems problems, bool isMappingAllowed, bool isMappingRequired)
        {
            if (StoreInVariable && ResultVariableName == "")
            {
                problems.AddError("No variable name specified for the response.").At(this);
            }

            DataType returnType = GetReturnType();
            if(StoreInVariable && returnType == DataType.Void)
            {
                problems.AddError("Cannot store in variable when there is no return value.").At(this);
            }

            if (!isMappingAllowed && ImportMappingCall != null)
            {
                problems.AddError("Response mapping specified even though the return value is not a complex XML structure.").At(this);
            }

            if (isMappingRequired)
            {
                if(ImportMappingCall == null || ImportMappingCall.MappingId == null)
                {
                    problems.AddError("Response mapping not specified.").At(this);    
                }
            }

            if (ImportMappingCall != null)
            {
                ImportMappingCall.Check(problems);
            }
        }

        #region IHasVariables Members

        public IList<Variable> ScopeVariables
        {
            // The variables in scope are read from two levels up the container chain.
            get { return Container.Container.ScopeVariables; }
        }

        #endregion
        // An Option with no value means the selection was cancelled and nothing changes. An Option
        // holding null clears the MappingId. The action is offered only while a mapping call
        // exists; otherwise the given message is shown instead.
        public void RegisterTasks(TaskRegistry registry, TabbedEditorControl tabbedEditor, System.Drawing.Point location)
        {
            registry.RegisterAction("Select response mapping...",
                                    delegate
                                        {
                                            Option<ImportMapping> mapping = CommonSelectors.SelectDocument(this, ImportMappingCall.Mapping, true,
                                                                                                           null, null,
                                                                                                           ModuleCategory.
                                                                                                               DefaultModules);
                                            if (mapping.HasValue)
                                            {
                                                ImportMappingCall.MappingId = (mapping.Value == null) ? null : mapping.Value.Identifier;
                                            }
                                        }, null,
                                    Result.Conditional(ImportMappingCall != null, "No response mapping selected"), ImageRegistry.Get(typeof(ImportMapping)));
        }
    }
}
