/*
 * Represents a microflow step that calls a connector action. It holds which action to call, an
 * output variable name, and a list of mappings that give Java action parameters their values. Like
 * the other connector objects, it keeps its state in UndoAware holders owned by this action and
 * reports the called connector action to the usage callback.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ConnectorKit
{
	[ModelClass("ConnectorKit", "ConnectorActionCallAction", SdkName = "ConnectorKit$ConnectorActionCallAction")]
	public sealed class ConnectorActionCallAction : MicroflowAction, IHasUsages
	{
		/// <summary>
		/// New call actions name their output variable "Variable" until the user changes it.
		/// </summary>
		public const string DEFAULT_OUTPUT_VARIABLE_NAME = "Variable";

		private readonly UndoAware<ConnectorActionIdentifier>_connectorActionId;

		private readonly UndoAware<string> _outputVariableName;

		private readonly UndoAwareList<ConnectorActionParameterMapping> parameterMappings;

		public ConnectorActionCallAction(ActionActivity container) : base(container)
		{
			// Null until a connector action is chosen, which the optional flag on
			// ConnectorActionId allows.
			_connectorActionId = new UndoAware<ConnectorActionIdentifier>(this, null);
			_outputVariableName = new UndoAware<string>(this, DEFAULT_OUTPUT_VARIABLE_NAME);
			parameterMappings = new UndoAwareList<ConnectorActionParameterMapping>(this);
		}

		[ModelProperty("ConnectorAction", RetentionType.Containment, SdkName = "connectorAction", Optional = true)]
		public ConnectorActionIdentifier ConnectorActionId
		{
			get => _connectorActionId.Value;
			set => _connectorActionId.Value = value;
		}

		[ModelProperty("OutputVariableName", RetentionType.Containment, SdkName = "outputVariableName")]
		public string OutputVariableName
		{
			get => _outputVariableName.Value;
			set => _outputVariableName.Value = value;
		}

		[ModelProperty("ParameterMappings", RetentionType.Containment, SdkName = "parameterMappings")]
		public System.Collections.Generic.IList<ConnectorActionParameterMapping> ParameterMappings => parameterMappings;

		public void CollectUsages(AddUsageCallback addUsage)
		{
			addUsage(this, ConnectorActionId, "Connector action", null, null);
		}
	}
}
