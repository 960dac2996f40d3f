/*
 * Stores which microflow an export mapping element calls to obtain its objects, together with one
 * argument mapping per microflow parameter. The id and the mapping list are undo-aware, and every
 * change goes through UndoManager. CheckParameters tells whether the stored mappings still match
 * the microflow's parameters. Check uses it before checking each mapping and the return type.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.ExportMappings {
    [ModelClass("ExportMappings", "MicroflowCall")]
    public class MicroflowCall : DocumentObject<MappingElements.EntitySource> {
        private readonly UndoAware<MicroflowIdentifier> microFlowId;
        private readonly UndoAwareList<MicroflowCallParameterMapping> parameterMappings;

        [UsedImplicitly]
        protected MicroflowCall(MappingElements.MappingObjectElement container)
            : this(container.EntitySource) {
        }

        public MicroflowCall(MappingElements.EntitySource container)
            : base(container) {
            microFlowId = new UndoAware<MicroflowIdentifier>(this, null);
            parameterMappings = new UndoAwareList<MicroflowCallParameterMapping>(this);
        }

        public Microflow Microflow {
            get { return MicroflowId.ApplyResolve(this); }
        }

        [ModelProperty("Microflow", RetentionType.Stored)]
        public MicroflowIdentifier MicroflowId {
            get { return microFlowId.Value; }
            set { UndoManager.PropDo(this, "microflow", () => { microFlowId.Value = value; }); }
        }

        // NOTE: Only for Model API, Not for direct access in C#, Use ParameterMappings only.
        [ModelProperty("ParameterMappings", RetentionType.Stored)]
        protected UndoAwareList<MicroflowCallParameterMapping> DbParameterMappings {
            get { return parameterMappings; }
        }

        public ReadOnlyList<MicroflowCallParameterMapping> ParameterMappings {
            get { return parameterMappings.ReadOnly(); }
        }

        public void ClearParameterMappings() {
            UndoManager.Do(this, "clear parameter mappings", () => parameterMappings.Clear());
        }

        public void AddParameterMapping(MicroflowCallParameterMapping mapping) {
            UndoManager.Do(this, "add parameter mapping", () => parameterMappings.Add(mapping));
        }

        public override string ToString() {
            // string.Concat of a single null gives an empty string, so an unset call prints as "".
            return string.Concat(MicroflowId);
        }

        public void CollectUsages(Usages usages) {
            usages.AddUsage(this, MicroflowId, "");
            foreach (var mapping in parameterMappings) {
                mapping.CollectUsages(usages);
            }
        }

        /// <summary>
        /// Errors are reported in order and stop further checks: first no microflow, then stale
        /// mappings, then each mapping and finally the return type.
        /// </summary>
        public void Check(Problems problems, DataType expectedReturnType) {
            if (MicroflowId == null) {
                problems.AddError("No microflow for obtaining objects selected.").At(this);
            } else {
                if (!CheckParameters()) {
                    problems.AddError("Parameter mapping of microflow for obtaining objects needs to be refreshed.").At(this);
                } else {
                    var allowedArguments = Container.GetAllowedArguments();
                    foreach (var parameterMapping in parameterMappings) {
                        parameterMapping.Check(problems, allowedArguments);
                    }

                    var microflow = MicroflowId.Resolve(this);
                    // The return-type check is skipped when the identifier no longer resolves.
                    if (microflow != null && !microflow.ReturnType.CanBeUsedAs(expectedReturnType)) {
                        problems.AddError("Return type of microflow for obtaining objects should be {0}.", expectedReturnType).At(this).At(microflow);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when there is nothing to compare, meaning no id or an id that no longer
        /// resolves. It returns false when the counts differ or any microflow parameter has no
        /// mapping that resolves to it. For example, two mappings against a microflow whose second
        /// parameter was renamed give false.
        /// </summary>
        public bool CheckParameters() {
            if (MicroflowId == null) {
                return true;
            }
            
            var microflow = MicroflowId.Resolve(this);
            if (microflow == null) {
                return true;
            }

            var microflowParameters = microflow.GetParameters().ToList();
            if (microflowParameters.Count != parameterMappings.Count) {
                return false;
            }

            foreach (var parameter in microflowParameters)
            {
                if (!parameterMappings.Any(p => p.Parameter.Equals(parameter)))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
