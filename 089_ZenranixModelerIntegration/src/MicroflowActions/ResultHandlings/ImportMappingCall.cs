/*
 * Holds the model object, owned by a ResultHandling, that refers to an import mapping, an optional
 * parameter variable, and a Range that limits the results kept. The return type comes from the
 * resolved mapping's single root element and is then narrowed by the range. Check validates the
 * root count when storing in a variable, then the parameter variable, then defers to the config
 * and the range. Renaming, used-variable collection and usage collection all pass on into the
 * range as well.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.ImportMappings;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Undo;
namespace Zenranix.Modeler.Integration.MicroflowActions.ResultHandlings {
    [ModelClass("Microflows", "ImportMappingCall", OldQualifiedNames = new[] { "Microflows$ImportXmlImportMappingCall" })]
    public class ImportMappingCall : DocumentObject<ResultHandling>, IRangeContainer {
        private readonly UndoAware<Range> _range;
        private readonly UndoAware<ImportMappingIdentifier> _resultMappingId;
        private readonly UndoAware<string> _parameterVariableName;

        public ImportMappingCall(ResultHandling container)
            : base(container) {
            _resultMappingId = new UndoAware<ImportMappingIdentifier>(this, null);
            _parameterVariableName = new UndoAware<string>(this, "");
            // The default range is a ConstantRange owned by this call.
            _range = new UndoAware<Range>(this, new ConstantRange(this));
        }

        [ModelProperty("Range", RetentionType.Detail)]
        public Range Range {
            get { return _range.Value; }
            set { _range.Value = value; }
        }

        public ImportMapping Mapping {
            get { return MappingId.ApplyResolve(this); }
        }

        [ModelProperty("ReturnValueMapping", RetentionType.Detail)]
        public ImportMappingIdentifier MappingId {
            get { return _resultMappingId.Value; }
            set {
                UndoManager.PropDo(this, "return value mapping", () => {
                    _resultMappingId.Value = value;
                });
            }
        }

        [ModelProperty("ParameterVariableName", RetentionType.Detail)]
        public string ParameterVariableName {
            get { return _parameterVariableName.Value; }
            set {
                UndoManager.PropDo(this, "return value mapping parameter variable name", () => {
                    _parameterVariableName.Value = value;
                });
            }
        }

        private ResultHandlingConfig Config {
            get { return Container.Config; }
        }

        public void RenameVariable(string oldName, string newName) {
            if (ParameterVariableName == oldName)
                ParameterVariableName = newName;
            Range.RenameVariable(oldName, newName);
        }

        public void CollectUsedVariables(List<string> result) {
            if (!string.IsNullOrEmpty(ParameterVariableName))
                result.Add(ParameterVariableName);
            result.AddRange(Range.GetUsedVariables());
        }

        public void CollectUsages(Usages usages) {
            usages.AddUsage(this, MappingId);
            Range.CollectUsages(usages);
        }

        // Narrows a list to a single object when the range is not a list. Example: a single root
        // that is many of an entity gives a list of that entity, and a non-list range turns it
        // into that entity. A non-list type is returned unchanged.
        public DataType GetReturnType() {
            var result = GetUnrangedReturnType();
            if (!Range.IsList && result.IsList)
                return DataType.Object(result.EntityId, result.Context);
            return result;
        }

        // Returns Unknown when no mapping resolves, the mapping has zero or several root elements,
        // or the single root has no entity.
        public DataType GetUnrangedReturnType() {
            var mapping = MappingId.ApplyResolve(this);
            if (mapping != null && mapping.Elements.Count == 1) {
                var entity = mapping.Elements[0].Entity;
                if (entity != null) {
                    return mapping.Elements[0].IsMany ? DataType.List(entity) : DataType.Object(entity);
                }
            }
            return DataType.Unknown;
        }

        // With no mapping there is nothing to check. Zero or several roots are reported only when
        // the result is stored in a variable.
        public void Check(Problems problems) {
            if (MappingId == null)
                return;
            var mapping = IdentifierUtil.Resolve(MappingId, this);
            if (Container.StoreInVariable && mapping.Elements.Count != 1)
                problems.AddError("The result of an import mapping with zero or more than one root elements cannot be stored in a variable.").At(this);
            if (mapping.ParameterId != null) {
                if (ParameterVariableName == "")
                    problems.AddError("Parameter specified even though response mapping has none.").At(this);
                else {
                    // The parameter is looked up in the scope of the action that owns the
                    // ResultHandling. A variable that is not found is not reported here; only a
                    // type mismatch is.
                    var var = ((IMicroflowAction) Container.Container).Container.FindScopeVariable(ParameterVariableName);
                    if (var != null && !var.DataType.CanBeUsedAs(DataType.Object(mapping.ParameterId, this)))
                        problems.AddError("Parameter for response mapping should be of type {0} but is of type {1}.",
                        mapping.ParameterId,
                        var.DataType)
                        .At(this);
                }
            }
            // Covers the reverse case, where a parameter name is set but the mapping takes none.
            if (mapping.ParameterId == null && ParameterVariableName != "")
                problems.AddError("Parameter specified even though response mapping has none.").At(this);

            Config.CheckImportMappingCall(problems, this);
            Range.Check(problems);
        }

        // Gives the range the owner's scope variables, and UseOffset reports false.
        public IList<Variable> ScopeVariables {
            get { return Container.ScopeVariables; }
        }

        public bool UseOffset {
            get { return false; }
        }
    }
}
