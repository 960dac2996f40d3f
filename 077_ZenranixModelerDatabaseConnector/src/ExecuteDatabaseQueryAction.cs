/*
 * A microflow action that runs a database query. It stores the query reference, the parameter
 * mappings and the name of the output variable. The caption, the defined variable, the variable
 * list, postprocessing and checks are all handed to a shared bridge service that is resolved
 * lazily. Postprocess and Check run the base behaviour first and then call the bridge.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.DatabaseConnector
{
    [
        ModelClass("DatabaseConnector", "ExecuteDatabaseQueryAction", SdkName = "DatabaseConnector$ExecuteDatabaseQueryAction")
    ]
    public sealed class ExecuteDatabaseQueryAction : MicroflowAction, IMaybeVariableSource, IHasUsages
    {
        public const string DEFAULT_OUTPUT_VARIABLE_NAME = "";
        
        private readonly UndoAware<DatabaseQueryIdentifier> _queryId;
        private readonly UndoAwareList<QueryParameterMapping> parameterMappings;
        private readonly UndoAware<string> _outputVariableName;

        /// <summary>
        /// Wraps the caption from the bridge as a string marked as not translated.
        /// </summary>
        public override string GetCaption () => Localizations.NotI18n(bridge.Value.GetCaption(this));

        public VariableDefinition? Variable => bridge.Value.GetDefinedVariable(this);

        public IEnumerable<Pointer<string>> Variables => bridge.Value.GetVariables(this);

        public override void Postprocess ()
        {
            base.Postprocess();
            bridge.Value.Postprocess(this);
        }

        public override void Check (IProblems problems)
        {
            base.Check(problems);
            bridge.Value.Check(this, problems);
        }

        void IHasUsages.CollectUsages (AddUsageCallback addUsage)
        {
            CollectUsages(addUsage);
            // Reports the query reference first, then adds a second usage for the query's parent
            // connection with extra flags. When QueryId is null, the ?. operator passes null as
            // that identifier.
            addUsage(this, QueryId?.ParentId, "", null, null, true, true);
        }

        /// <summary>
        /// Static and lazy, so every instance shares one bridge. The service locator is only called
        /// on first use, not when the type loads or an action is constructed.
        /// </summary>
        private static readonly Lazy<IExtensionMicroflowActionBridge> bridge = new Lazy<IExtensionMicroflowActionBridge>(DIContainer.ServiceLocator.ObsoleteResolve<IExtensionMicroflowActionBridge>);

        public ExecuteDatabaseQueryAction (ActionActivity container) : base(container)
        {
            _queryId = new UndoAware<DatabaseQueryIdentifier>(this);
            parameterMappings = new UndoAwareList<QueryParameterMapping>(this);
            _outputVariableName = new UndoAware<string>(this, DEFAULT_OUTPUT_VARIABLE_NAME);
        }

        [
            ModelProperty("Query", RetentionType.Persistable, SdkName = "query", Optional = true)
        ]
        public DatabaseQueryIdentifier? QueryId
        {
            get => _queryId.Value;
            set => _queryId.Value = value;
        }

        [
            ModelProperty("ParameterMappings", RetentionType.Persistable, SdkName = "parameterMappings")
        ]
        public IList<QueryParameterMapping> ParameterMappings => parameterMappings;

        [
            ModelProperty("OutputVariableName", RetentionType.Persistable, SdkName = "outputVariableName")
        ]
        public string OutputVariableName
        {
            get => _outputVariableName.Value;
            set => _outputVariableName.Value = value;
        }

        /// <summary>
        /// Reports only the query reference; the interface implementation above also adds the
        /// parent connection.
        /// </summary>
        public void CollectUsages (AddUsageCallback addUsage)
        {
            addUsage(this, QueryId, "Query");
        }
    }
}
