/*
 * Model state of a microflow-call action: the called microflow's identifier, an optional queue
 * identifier and the list of parameter mappings. Each value is held in an undo-aware wrapper owned
 * by this object, and every property reads or writes through that wrapper. The hand-written part
 * of the class adds resolution, checking and usage collection on top of these properties.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Microflows.ExposedActions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Queues;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Microflows
{
    // Generated from MicroflowCall
    public sealed partial class MicroflowCall : Zenranix.Modeler.Common.DocumentObject<Zenranix.Modeler.Microflows.Actions.MicroflowCallAction>, IFlowCall<Zenranix.Modeler.Microflows.IMicroflow>
    {
        /// <summary>
        /// Both identifiers start at the default for their type, meaning no microflow and no queue
        /// until one is assigned.
        /// </summary>
        private readonly UndoAware<MicroflowIdentifier> _microflowId;
        private readonly UndoAware<QueueIdentifier> _queueId;
        /// <summary>
        /// A live list whose contents callers change in place. There is no setter, so the list
        /// instance itself is never replaced.
        /// </summary>
        private readonly UndoAwareList<Zenranix.Modeler.Microflows.MicroflowCallParameterMapping> parameterMappings;
        public MicroflowCall(Zenranix.Modeler.Microflows.Actions.MicroflowCallAction container) : base(container)
        {
            _microflowId = new UndoAware<MicroflowIdentifier>(this, default(MicroflowIdentifier), false);
            _queueId = new UndoAware<QueueIdentifier>(this, default(QueueIdentifier), false);
            parameterMappings = new UndoAwareList<Zenranix.Modeler.Microflows.MicroflowCallParameterMapping>(this, false);
        }
        // <summary>
        // SDK name: microflow
        // </summary>
        [ModelProperty("Microflow", RetentionType.MinimumExcludeContext, SdkName="microflow", Optional=true)]
        public MicroflowIdentifier MicroflowId
        {
            get
            {
                return _microflowId.Value;
            }
            set
            {
                // A null identifier is allowed because the property is Optional. TargetFlow then
                // resolves to null.
                _microflowId.Value = value;
            }
        }
        // <summary>
        // SDK name: queue
        // </summary>
        [ModelProperty("Queue", RetentionType.MinimumExcludeContext, SdkName="queue", Optional=true)]
        public QueueIdentifier QueueId
        {
            get
            {
                return _queueId.Value;
            }
            set
            {
                _queueId.Value = value;
            }
        }
        // <summary>
        // SDK name: parameterMappings
        // </summary>
        [ModelProperty("ParameterMappings", RetentionType.MinimumExcludeContext, SdkName="parameterMappings")]
        public IList<Zenranix.Modeler.Microflows.MicroflowCallParameterMapping> ParameterMappings
        {
            get
            {
                // Returns the stored list itself, so adding to or clearing it changes this call
                // directly.
                return parameterMappings;
            }
        }
    }
}
