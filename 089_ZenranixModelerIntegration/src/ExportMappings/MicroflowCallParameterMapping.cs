/*
 * Links one parameter of the called microflow, held by identifier, to the argument chosen for it
 * by level of parent, where 0 means none chosen. Only the level is undo-aware and set through
 * UndoManager. The parameter identifier is a plain field, so assigning it is not recorded for
 * undo. Check reports a missing argument, an argument not among the allowed ones, or an argument
 * whose known type cannot be used as the parameter's type.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.ExportMappings
{
    [ModelClass("ExportMappings", "MicroflowCallParameterMapping")]
    public class MicroflowCallParameterMapping : DocumentObject<MicroflowCall>
    {
        private MicroflowParameterIdentifier parameterId;
        /// <summary>
        /// Level of parent of the chosen argument; it is matched against
        /// ArgumentItem.LevelOfParent, and 0 stands for no argument.
        /// </summary>
        private readonly UndoAware<int> levelOfParent;

        public MicroflowCallParameterMapping(MicroflowCall container, MicroflowParameterIdentifier parameterId,
                                             int levelOfParent) : base(container)
        {
            this.parameterId = parameterId;
            this.levelOfParent = new UndoAware<int>(this, levelOfParent);
        }

        // ReSharper disable once UnusedMember.Local
        private MicroflowCallParameterMapping(MicroflowCall container): this(container, null, 0){
        }

        public MicroflowParameter Parameter
        {
            get { return ParameterId.ApplyResolve(this); }
        }

        [ModelProperty("Parameter", RetentionType.Stored)]
        public MicroflowParameterIdentifier ParameterId
        {
            get { return parameterId; }
            set { parameterId = value; }
        }

        [ModelProperty("LevelOfParent", RetentionType.Stored)]
        public int LevelOfParent {
            get { return levelOfParent.Value; }
            set { UndoManager.PropDo(this, "level of parent", () => { levelOfParent.Value = value; }); }
        }

        internal void CollectUsages(Usages usages) {
            usages.AddUsage(this, parameterId, "");
        }

        /// <summary>
        /// Each case returns after its error, so a mapping produces at most one problem.
        /// </summary>
        internal void Check(Problems problems, List<ArgumentItem> allowedArguments) {
            var parameter = parameterId.Resolve(this);
            if (LevelOfParent == 0) {
                problems.AddError("Missing argument for parameter '{0}' in microflow for obtaining objects.", parameter.Name).At(this);
                return;
            }
            var selectedArgument = allowedArguments.Find(a => a.LevelOfParent == LevelOfParent);
            if (selectedArgument == null) {
                problems.AddError("Invalid argument for parameter '{0}' in microflow for obtaining objects.", parameter.Name).At(this);
                return;
            }
            var dataType = selectedArgument.Type;
            // An argument of unknown type is not flagged, since its compatibility cannot be
            // judged.
            if (dataType.IsKnown && !dataType.CanBeUsedAs(parameter.Type)) {
                problems.AddError("Argument of parameter '{0}' should be of type {1}, but is of type {2}.", parameter.Name, parameter.Type, dataType).At(this);
            }
        }
    }
}
