/*
 * Links an object mapping element to a microflow by identifier and keeps one parameter mapping per
 * microflow parameter. Reads resolve the identifier each time, and the list is changed only
 * through UndoManager.Do. CheckInternal first requires a resolvable microflow and then uses
 * CheckParameters to require that the mappings still line up with the microflow's current
 * parameters.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;
using System.Collections.Generic;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Projects;
using System;
using System.Linq;

namespace Zenranix.Modeler.Integration
{
    [ModelClass("Mappings", "MappingMicroflowCallImpl", SdkName = "Mappings$MappingMicroflowCall")]
    public sealed class MappingMicroflowCall : DocumentObject<IObjectMappingElement>, IMappingMicroflowCall
    {
        /// <summary>
        /// Starts as null, so Microflow and ToString must handle a call that has no microflow
        /// chosen yet.
        /// </summary>
        readonly UndoAware<MicroflowIdentifier> _microflowId;

        public MappingMicroflowCall(IObjectMappingElement container)
            : base(container)
        {
            _microflowId = new UndoAware<MicroflowIdentifier>(this, null);
            parameterMappings = new UndoAwareList<IMappingMicroflowParameter>(this);
        }

        [ModelProperty("Microflow", RetentionType.Write, SdkName = "microflow", Optional = true)]
        public MicroflowIdentifier MicroflowId
        {
            get { return _microflowId.Value; }
            set { _microflowId.Value = value; }
        }

        /// <summary>
        /// Gives storage the writable list, while the public ParameterMappings returns a read-only
        /// view of it.
        /// </summary>
        [ModelProperty("ParameterMappings", RetentionType.Write, SdkName = "parameterMappings")]
        IList<IMappingMicroflowParameter> ParameterMappingsStorage
        {
            get { return parameterMappings; }
        }

        /// <summary>
        /// The identifier is resolved relative to this object on every read. Assigning null clears
        /// the identifier.
        /// </summary>
        public IMicroflow? Microflow
        {
            get { return MicroflowId.Resolve(this); }
            set { MicroflowId = value?.Identifier; }
        }

        readonly UndoAwareList<IMappingMicroflowParameter> parameterMappings;

        public IList<IMappingMicroflowParameter> ParameterMappings => parameterMappings.ReadOnly();

        public void ClearParameterMappings()
		{
            // The list is changed inside UndoManager.Do under a descriptive name;
            // AddParameterMapping works the same way.
            UndoManager.Do(this, "clear parameter mappings", () => parameterMappings.Clear());
		}

        public void AddParameterMapping(IMappingMicroflowParameter mapping)
        {
            UndoManager.Do(this, "add parameter mapping", () => parameterMappings.Add(mapping));
        }

        public override string ToString()
        {
            return MicroflowId?.ToString() ?? "";
        }

        /// <summary>
        /// Reports at most one error: a missing microflow is checked before the parameters, because
        /// CheckParameters passes when there is no microflow.
        /// </summary>
        public bool CheckInternal(IProblems problems)
        {
            if (Microflow == null)
            {
                problems.AddError(ProblemDescriptions.CE0276__NO_MICROFLOW_FOR_OBTAINING_OBJECTS_SELECTED).At(this);
                return false;
            }
            if (!CheckParameters())
            {
                problems.AddError(ProblemDescriptions.CE0277__PARAMETER_MAPPING_OF_MICROFLOW_FOR_OBTAINING_OBJECTS_NEEDS_TO_BE_REFRESHED).At(this);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The counts must be equal and every microflow parameter must have a mapping with its
        /// identifier. For example, parameters A and B with mappings A and A have equal counts but
        /// fail because B has no mapping.
        /// </summary>
        public bool CheckParameters()
        {
            if (Microflow == null)
                return true;
            var parameters = Microflow.GetParameters().ToList();
            if (parameters.Count != parameterMappings.Count)
                return false;
            foreach (var parameter in parameters.Where(parameter => parameterMappings.All(p => p.ParameterId != parameter.Identifier)))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Records the microflow identifier as a usage by the given object under the given property
        /// name.
        /// </summary>
        public void CollectUsages(AddUsageCallback addUsage, IDocumentObject obj, string propertyName = "")
        {
            addUsage(obj, MicroflowId, propertyName, null, null, true, false);
        }
    }
}
